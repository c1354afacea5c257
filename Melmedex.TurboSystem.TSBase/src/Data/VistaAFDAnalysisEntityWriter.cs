namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// This class writes back (to the project) the parameters in the <em>[Vista AFD Analysis](VistaAFDAnalysis.md)</em> entities.
    /// </summary>
    /// <remarks>
    /// <para>To read parameters only, use the <see cref="VistaAFDAnalysisEntityReader"/> API.</para>
    /// </remarks>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class VistaAFDAnalysisEntityWriter : Melmedex.TurboSystem.TSBase.Data.VistaAFDAnalysisEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Creates a new instance of edit parameters proxy for a given entity.
        /// </summary>
        /// <param name="entityReference">Reference to the design system entity.</param>
        /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
        public VistaAFDAnalysisEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
	  }

        #region Properties

    #region DesignDataConnections
    
    /// <summary>
    /// DesignDataConnections variable
    /// </summary>
    public new object DesignDataConnections
    {
      get
      {
        return base.DesignDataConnections;
      }
      set
      {
        var updater = new Dictionary<string, object>();
        updater.Add("DesignDataConnections", value);
        _project.SetProperties(_entity, updater);
      }
    }
    #endregion // DesignDataConnections
    #endregion // Properties
    }
}
