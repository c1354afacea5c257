#pragma warning disable 1591 // start
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Core.DataModel.ProjectSystem;

    #region VistaCCDBladeDesignEntityWriter

    /// <summary>
    /// Provides a view of a Vista Blade Design Entity data object, allowing it to be mutable.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaCCDBladeDesignEntityWriter : VistaCCDBladeDesignEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaCCDBladeDesignEntityWriter" /> class. 
        /// Creates a mutable view of a Vista Blade Design Entity data object.
        /// </summary>
        /// <param name="entityReference">Reference of existing VistaCCDBladeDesignEntity data object.</param>
        /// <param name="project">Project in which this design operation takes place.</param>
        public VistaCCDBladeDesignEntityWriter(Core.DataModel.DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion // VistaCCDBladeDesignEntityWriter
}
#pragma warning restore 1591
