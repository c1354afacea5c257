namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.ProjectSystem;
  using System;
  using System.CodeDom.Compiler;


  /// <summary>
  /// Underlying type to instantiate design points with representing <em>[Vista AFD Analysis](VistaAFDAnalysis.md)</em> designs.
  /// </summary>
  /// <remarks>
  /// This class does the actual interaction with project entities in the read-only mode.
  /// The entities cannot be changed. Any changes in the project should be
  /// made via the <see cref="VistaAFDAnalysisEntityWriter"/> API.
  /// </remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class VistaAFDAnalysisEntityReader
  {

    /// <summary>
    /// String to initialize proxy entity object.
    /// To be used to create instances of DataReference to pass as a parameter during instantiation of entity proxy objects.
    /// </summary>
    public const string TypeString = "VistaAFDAnalysis";

    /// <summary>
    /// Holds the entity information.
    /// </summary>
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of the <see cref="VistaAFDAnalysisEntityReader"/> for a given entity.
    /// </summary>
    /// <param name="entityReference">Reference to the design system entity.</param>
    /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
    public VistaAFDAnalysisEntityReader(DataReference entityReference, IReadDataModel project)
    { 
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type VistaAFDAnalysis, got " + entityReference.DataIdentifier, nameof(entityReference));
      }

      _entity = entityReference;
      _project = project;
    }

    #region Properties

    #region DesignDataConnections
    
    /// <summary>
    /// DesignDataConnections variable
    /// </summary>
    public object DesignDataConnections
    {
      get
        {
      return _project.GetProperty(_entity, "DesignDataConnections");
        }
    }
    #endregion // DesignDataConnections
    #endregion // Properties

    #region Methods

    #region DesignDataConnections

    /// <summary>
    /// Get DesignDataConnections
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static object GetDesignDataConnections(DataReference entity, IReadDataModel project)
    {
      var entityReader = new VistaAFDAnalysisEntityReader(entity, project);
      return entityReader.DesignDataConnections;
    }

    /// <summary>
    /// Set DesignDataConnections by creating an appropriate writer interface internally based on the given entity.
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="DesignDataConnections">Value to set</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static void SetDesignDataConnections(DataReference entity, object DesignDataConnections, Project project)
    {
      var entityWriter = new VistaAFDAnalysisEntityWriter(entity, project);
      entityWriter.DesignDataConnections = DesignDataConnections;
    }
    #endregion // DesignDataConnections

    #endregion // Methods
    }

}
