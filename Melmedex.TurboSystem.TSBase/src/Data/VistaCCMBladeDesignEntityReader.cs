namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.ProjectSystem;
  using System;
  using System.CodeDom.Compiler;


  /// <summary>
  /// Underlying type to instantiate design points with representing <em>[Vista CCM Blade Design](VistaCCMBladeDesign.md)</em> designs.
  /// </summary>
  /// <remarks>
  /// This class does the actual interaction with project entities in the read-only mode.
  /// The entities cannot be changed. Any changes in the project should be
  /// made via the <see cref="VistaCCMBladeDesignEntityWriter"/> API.
  /// </remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class VistaCCMBladeDesignEntityReader
  {

    /// <summary>
    /// String to initialize proxy entity object.
    /// To be used to create instances of DataReference to pass as a parameter during instantiation of entity proxy objects.
    /// </summary>
    public const string TypeString = "VistaCCMBladeDesign";

    /// <summary>
    /// Holds the entity information.
    /// </summary>
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of the <see cref="VistaCCMBladeDesignEntityReader"/> for a given entity.
    /// </summary>
    /// <param name="entityReference">Reference to the design system entity.</param>
    /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
    public VistaCCMBladeDesignEntityReader(DataReference entityReference, IReadDataModel project)
    { 
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type VistaCCMBladeDesign, got " + entityReference.DataIdentifier, nameof(entityReference));
      }

      _entity = entityReference;
      _project = project;
    }

    #region Properties

    #region CCDDataConnections
    
    /// <summary>
    /// CCDDataConnections variable
    /// </summary>
    public object CCDDataConnections
    {
      get
        {
      return _project.GetProperty(_entity, "CCDDataConnections");
        }
    }
    #endregion // CCDDataConnections

    #region GasModel
    
    /// <summary>
    /// GasModel variable
    /// </summary>
    public int GasModel
    {
      get
        {
      return (int) _project.GetProperty(_entity, "GasModel");
        }
    }
    #endregion // GasModel
    #endregion // Properties

    #region Methods

    #region CCDDataConnections

    /// <summary>
    /// Get CCDDataConnections
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static object GetCCDDataConnections(DataReference entity, IReadDataModel project)
    {
      var entityReader = new VistaCCMBladeDesignEntityReader(entity, project);
      return entityReader.CCDDataConnections;
    }

    /// <summary>
    /// Set CCDDataConnections by creating an appropriate writer interface internally based on the given entity.
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="CCDDataConnections">Value to set</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static void SetCCDDataConnections(DataReference entity, object CCDDataConnections, Project project)
    {
      var entityWriter = new VistaCCMBladeDesignEntityWriter(entity, project);
      entityWriter.CCDDataConnections = CCDDataConnections;
    }
    #endregion // CCDDataConnections

    #region GasModel

    /// <summary>
    /// Get GasModel
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static int GetGasModel(DataReference entity, IReadDataModel project)
    {
      var entityReader = new VistaCCMBladeDesignEntityReader(entity, project);
      return entityReader.GasModel;
    }

    /// <summary>
    /// Set GasModel by creating an appropriate writer interface internally based on the given entity.
    /// </summary>
    /// <param name="entity">Entity reference</param>
    /// <param name="GasModel">Value to set</param>
    /// <param name="project">Project reference containing the entity reference.</param>
    public static void SetGasModel(DataReference entity, int GasModel, Project project)
    {
      var entityWriter = new VistaCCMBladeDesignEntityWriter(entity, project);
      entityWriter.GasModel = GasModel;
    }
    #endregion // GasModel

    #endregion // Methods
    }

}
