using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateMaterialEntityWriter : DuplicateMaterialEntityReader
    {
        #region Fields

        private readonly Project _project;

        #endregion
        #region Constructors
        /// <summary>
        ///     Writer class for <see cref = "Entity" />
        /// </summary>
        public DuplicateMaterialEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        #endregion
    } 
}
