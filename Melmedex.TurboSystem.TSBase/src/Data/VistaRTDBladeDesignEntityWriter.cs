#pragma warning disable 1591 // start
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Core.DataModel.ProjectSystem;

    #region VistaRTDBladeDesignEntityWriter

    /// <summary>
    /// Provides a view of a Vista Blade Design Entity data object, allowing it to be mutable.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaRTDBladeDesignEntityWriter : VistaRTDBladeDesignEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaRTDBladeDesignEntityWriter" /> class. 
        /// Creates a mutable view of a Vista Blade Design Entity data object.
        /// </summary>
        /// <param name="entityReference">Reference of existing VistaRTDBladeDesignEntity data object.</param>
        /// <param name="project">Project in which this design operation takes place.</param>
        public VistaRTDBladeDesignEntityWriter(Core.DataModel.DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion // VistaRTDBladeDesignEntityWriter
}
#pragma warning restore 1591
