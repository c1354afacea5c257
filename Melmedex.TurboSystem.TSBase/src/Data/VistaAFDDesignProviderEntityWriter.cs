#pragma warning disable 1591 // start

namespace Melmedex.TurboSystem.TSBase.Data
{
    using Core.DataModel;
    using Core.DataModel.ProjectSystem;

    #region VistaAFDDesignProviderEntityWriter

    /// <summary>
    /// Provides a view of a Vista AFD Design Provider Entity data object, allowing it to be mutated.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaAFDDesignProviderEntityWriter : VistaAFDDesignProviderEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="VistaAFDDesignProviderEntityWriter" /> class.
        /// Creates a mutable view of a Vista AFD Design Provider Entity data object.
        /// </summary>
        /// <param name="entityReference">Reference of existing VistaAFDDesignProviderEntity data object.</param>
        /// <param name="project">Project in which this design operation takes place.</param>
        public VistaAFDDesignProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion // VistaAFDDesignProviderEntityWriter
}

#pragma warning restore 1591
