using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>
    /// Writer for the entity <see cref='SolverForegroundTaskEntity'/>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverForegroundTaskEntityWriter : SolverForegroundTaskEntityReader
    {
        #region Fields and properties

        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new instance of <see cref="Melmedex.Addins.Infrastructure.Solving.Data.SolverForegroundTaskEntityWriter" />
        /// </summary>
        /// <param name="entityReference">References a given entity (data model node)</param>
        /// <param name="project">Project that contains the model</param>
        public SolverForegroundTaskEntityWriter(
            Melmedex.Core.DataModel.DataReference entityReference,
            Melmedex.Core.DataModel.ProjectSystem.Project project)
        : base(entityReference, project)
        {
            this._project = project;
        }
        #endregion
    }
}
