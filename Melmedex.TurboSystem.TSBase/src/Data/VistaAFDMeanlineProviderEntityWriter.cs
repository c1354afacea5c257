#pragma warning disable 1591 // start

namespace Melmedex.TurboSystem.TSBase.Data
{
    using Core.DataModel.ProjectSystem;

    #region VistaAFDMeanlineProviderEntityWriter

    /// <summary>
    /// Provides a view of a Vista AFD Meanline Provider Entity data object, allowing it to be mutated.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaAFDMeanlineProviderEntityWriter : VistaAFDMeanlineProviderEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaAFDMeanlineProviderEntityWriter" /> class.
        /// Creates a mutable view of a Vista AFD Meanline Provider Entity data object.
        /// </summary>
        /// <param name="entityReference">Reference of existing VistaAFDMeanlineProviderEntity data object.</param>
        /// <param name="project">Project in which this design operation takes place.</param>
        public VistaAFDMeanlineProviderEntityWriter(Core.DataModel.DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion // VistaAFDMeanlineProviderEntityWriter
}

#pragma warning restore 1591
