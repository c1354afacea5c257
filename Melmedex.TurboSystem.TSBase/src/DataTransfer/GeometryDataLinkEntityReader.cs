namespace Melmedex.TurboSystem.TSBase.DataTransfer
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.ProjectSystem;
  using System;
  using System.CodeDom.Compiler;


  /// <summary>
  /// Underlying type to instantiate design points with representing <em>[Geometry Data Link](GeometryDataLink.md)</em> designs.
  /// </summary>
  /// <remarks>
  /// This class does the actual interaction with project entities in the read-only mode.
  /// The entities cannot be changed. Any changes in the project should be
  /// made via the <see cref="GeometryDataLinkEntityWriter"/> API.
  /// </remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GeometryDataLinkEntityReader
  {

    /// <summary>
    /// String to initialize proxy entity object.
    /// To be used to create instances of DataReference to pass as a parameter during instantiation of entity proxy objects.
    /// </summary>
    public const string TypeString = "GeometryDataLink";

    /// <summary>
    /// Holds the entity information.
    /// </summary>
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of the <see cref="GeometryDataLinkEntityReader"/> for a given entity.
    /// </summary>
    /// <param name="entityReference">Reference to the design system entity.</param>
    /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
    public GeometryDataLinkEntityReader(DataReference entityReference, IReadDataModel project)
    { 
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type GeometryDataLink, got " + entityReference.DataIdentifier, nameof(entityReference));
      }

      _entity = entityReference;
      _project = project;
    }

    #region Properties

    #region DataEntityType
    
    /// <summary>
    /// DataEntityType variable
    /// </summary>
    public string DataEntityType
    {
      get
        {
      return (string) _project.GetProperty(_entity, "DataEntityType");
        }
    }
    #endregion // DataEntityType
    #endregion // Properties

    #region Methods

    #region DataEntityType

    /// <summary>
    /// Get DataEntityType
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static string GetDataEntityType(DataReference entity, IReadDataModel project)
    {
      var entityReader = new GeometryDataLinkEntityReader(entity, project);
      return entityReader.DataEntityType;
    }

    /// <summary>
    /// Set DataEntityType by creating an appropriate writer interface internally based on the given entity.
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="DataEntityType">Value to set</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static void SetDataEntityType(DataReference entity, string DataEntityType, Project project)
    {
      var entityWriter = new GeometryDataLinkEntityWriter(entity, project);
      entityWriter.DataEntityType = DataEntityType;
    }
    #endregion // DataEntityType

    #endregion // Methods
    }

}
