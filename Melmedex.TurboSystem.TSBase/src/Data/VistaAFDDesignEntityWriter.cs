namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// This class writes back (to the project) the parameters in the <em>[Vista AFD Design](VistaAFDDesign.md)</em> entities.
    /// </summary>
    /// <remarks>
    /// <para>To read parameters only, use the <see cref="VistaAFDDesignEntityReader"/> API.</para>
    /// </remarks>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaAFDDesignEntityWriter : Melmedex.TurboSystem.TSBase.Data.VistaAFDDesignEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Creates a new instance of edit parameters proxy for a given entity.
        /// </summary>
        /// <param name="entityReference">Reference to the design system entity.</param>
        /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
        public VistaAFDDesignEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
	  }

        #region Properties

    #region MeanlineDataConnections
    
    /// <summary>
    /// MeanlineDataConnections variable
    /// </summary>
    public new object MeanlineDataConnections
    {
      get
      {
        return base.MeanlineDataConnections;
      }
      set
      {
        var updater = new Dictionary<string, object>();
        updater.Add("MeanlineDataConnections", value);
        _project.SetProperties(_entity, updater);
      }
    }
    #endregion // MeanlineDataConnections
    #endregion // Properties
    }
}
