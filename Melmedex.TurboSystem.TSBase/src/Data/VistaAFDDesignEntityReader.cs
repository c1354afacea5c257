namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.ProjectSystem;
  using System;
  using System.CodeDom.Compiler;


  /// <summary>
  /// Underlying type to instantiate design points with representing <em>[Vista AFD Design](VistaAFDDesign.md)</em> designs.
  /// </summary>
  /// <remarks>
  /// This class does the actual interaction with project entities in the read-only mode.
  /// The entities cannot be changed. Any changes in the project should be
  /// made via the <see cref="VistaAFDDesignEntityWriter"/> API.
  /// </remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class VistaAFDDesignEntityReader
  {

    /// <summary>
    /// String to initialize proxy entity object.
    /// To be used to create instances of DataReference to pass as a parameter during instantiation of entity proxy objects.
    /// </summary>
    public const string TypeString = "VistaAFDDesign";

    /// <summary>
    /// Holds the entity information.
    /// </summary>
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of the <see cref="VistaAFDDesignEntityReader"/> for a given entity.
    /// </summary>
    /// <param name="entityReference">Reference to the design system entity.</param>
    /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
    public VistaAFDDesignEntityReader(DataReference entityReference, IReadDataModel project)
    { 
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type VistaAFDDesign, got " + entityReference.DataIdentifier, nameof(entityReference));
      }

      _entity = entityReference;
      _project = project;
    }

    #region Properties

    #region MeanlineDataConnections
    
    /// <summary>
    /// MeanlineDataConnections variable
    /// </summary>
    public object MeanlineDataConnections
    {
      get
        {
      return _project.GetProperty(_entity, "MeanlineDataConnections");
        }
    }
    #endregion // MeanlineDataConnections
    #endregion // Properties

    #region Methods

    #region MeanlineDataConnections

    /// <summary>
    /// Get MeanlineDataConnections
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static object GetMeanlineDataConnections(DataReference entity, IReadDataModel project)
    {
      var entityReader = new VistaAFDDesignEntityReader(entity, project);
      return entityReader.MeanlineDataConnections;
    }

    /// <summary>
    /// Set MeanlineDataConnections by creating an appropriate writer interface internally based on the given entity.
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="MeanlineDataConnections">Value to set</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static void SetMeanlineDataConnections(DataReference entity, object MeanlineDataConnections, Project project)
    {
      var entityWriter = new VistaAFDDesignEntityWriter(entity, project);
      entityWriter.MeanlineDataConnections = MeanlineDataConnections;
    }
    #endregion // MeanlineDataConnections

    #endregion // Methods
    }

}
