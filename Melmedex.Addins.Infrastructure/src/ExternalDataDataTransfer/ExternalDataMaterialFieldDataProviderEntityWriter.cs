using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;




namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    #region ExternalDataMaterialFieldDataProviderEntityWriter class

    /// <summary>
    /// Writes data into ExternalDataMaterialFieldDataProvider from an instance of ExternalDataMaterialFieldDataProviderEntity.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "Re-evaluate later.")]
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataMaterialFieldDataProviderEntityWriter : ExternalDataMaterialFieldDataProviderEntityReader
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
        public ExternalDataMaterialFieldDataProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion
}
