namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// This class writes back (to the project) the parameters in the <em>[Vista CCM Blade Design](VistaCCMBladeDesign.md)</em> entities.
    /// </summary>
    /// <remarks>
    /// <para>To read parameters only, use the <see cref="VistaCCMBladeDesignEntityReader"/> API.</para>
    /// </remarks>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaCCMBladeDesignEntityWriter : Melmedex.TurboSystem.TSBase.Data.VistaCCMBladeDesignEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Creates a new instance of edit parameters proxy for a given entity.
        /// </summary>
        /// <param name="entityReference">Reference to the design system entity.</param>
        /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
        public VistaCCMBladeDesignEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
	  }

        #region Properties

    #region CCDDataConnections
    
    /// <summary>
    /// CCDDataConnections variable
    /// </summary>
    public new object CCDDataConnections
    {
      get
      {
        return base.CCDDataConnections;
      }
      set
      {
        var updater = new Dictionary<string, object>();
        updater.Add("CCDDataConnections", value);
        _project.SetProperties(_entity, updater);
      }
    }
    #endregion // CCDDataConnections

    #region GasModel
    
    /// <summary>
    /// GasModel variable
    /// </summary>
    public new int GasModel
    {
      get
      {
        return base.GasModel;
      }
      set
      {
        var updater = new Dictionary<string, object>();
        updater.Add("GasModel", value);
        _project.SetProperties(_entity, updater);
      }
    }
    #endregion // GasModel
    #endregion // Properties
    }
}
