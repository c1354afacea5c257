#pragma warning disable 1591 // start

namespace Melmedex.TurboSystem.TSBase.Data
{
    using Core.DataModel.ProjectSystem;

    #region VistaAFDMeanlineEntityWriter

    /// <summary>
    /// Provides a view of a Vista AFD Meanline Entity data object, allowing it to be mutated.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaAFDMeanlineEntityWriter : VistaAFDMeanlineEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaAFDMeanlineEntityWriter" /> class.
        /// Creates a mutable view of a Vista AFD Meanline Entity data object.
        /// </summary>
        /// <param name="entityReference">Reference of existing VistaAFDMeanlineEntity data object.</param>
        /// <param name="project">Project in which this design operation takes place.</param>
        public VistaAFDMeanlineEntityWriter(Core.DataModel.DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion // VistaAFDMeanlineEntityWriter
}

#pragma warning restore 1591
