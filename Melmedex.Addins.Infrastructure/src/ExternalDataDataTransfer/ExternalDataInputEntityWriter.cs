using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Utilities;
using Melmedex.ParameterManager;




namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    #region ExternalDataInputEntityWriter class

    /// <summary>
    /// Writes data into ExternalDataInput from an instance of ExternalDataInputEntity.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "Re-evaluate later.")]
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataInputEntityWriter : ExternalDataInputEntityReader
    {
        /// <summary>
        /// An object holding reference to the DataModel project.
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Construtor of the entity writer.
        /// </summary>
        /// <param name="entityReference">An object holding reference to the data model and location of the data that will be read/write.</param>
        /// <param name="project">An object holding reference to the DataModel project.</param>
        public ExternalDataInputEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion
}
