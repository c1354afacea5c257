namespace Melmedex.TurboSystem.TSBase.DataTransfer
{
  using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// This class writes back (to the project) the parameters in the <em>[Geometry Data Link](GeometryDataLink.md)</em> entities.
    /// </summary>
    /// <remarks>
    /// <para>To read parameters only, use the <see cref="GeometryDataLinkEntityReader"/> API.</para>
    /// </remarks>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryDataLinkEntityWriter : Melmedex.TurboSystem.TSBase.DataTransfer.GeometryDataLinkEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Creates a new instance of edit parameters proxy for a given entity.
        /// </summary>
        /// <param name="entityReference">Reference to the design system entity.</param>
        /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
        public GeometryDataLinkEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
			_project = project;
	  }

        #region Properties

    #region DataEntityType
    
    /// <summary>
    /// DataEntityType variable
    /// </summary>
    public new string DataEntityType
    {
      get
      {
        return base.DataEntityType;
      }
      set
      {
        var updater = new Dictionary<string, object>();
        updater.Add("DataEntityType", value);
        _project.SetProperties(_entity, updater);
      }
    }
    #endregion // DataEntityType
    #endregion // Properties
    }
}
