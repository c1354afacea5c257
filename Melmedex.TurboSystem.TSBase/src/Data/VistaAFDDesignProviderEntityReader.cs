namespace Melmedex.TurboSystem.TSBase.Data
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.ProjectSystem;
  using System;
  using System.CodeDom.Compiler;


  /// <summary>
  /// Underlying type to instantiate design points with representing <em>[Vista AFDDesign Provider](VistaAFDDesignProvider.md)</em> designs.
  /// </summary>
  /// <remarks>
  /// This class does the actual interaction with project entities in the read-only mode.
  /// </remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class VistaAFDDesignProviderEntityReader
  {

    /// <summary>
    /// String to initialize proxy entity object.
    /// To be used to create instances of DataReference to pass as a parameter during instantiation of entity proxy objects.
    /// </summary>
    public const string TypeString = "VistaAFDDesignProvider";

    /// <summary>
    /// Holds the entity information.
    /// </summary>
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of the <see cref="VistaAFDDesignProviderEntityReader"/> for a given entity.
    /// </summary>
    /// <param name="entityReference">Reference to the design system entity.</param>
    /// <param name="project">The IReadDataModel object this Proxy object is associated with.</param>
    public VistaAFDDesignProviderEntityReader(DataReference entityReference, IReadDataModel project)
    { 
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type VistaAFDDesignProvider, got " + entityReference.DataIdentifier, nameof(entityReference));
      }

      _entity = entityReference;
      _project = project;
    }

    #region Properties
    #endregion // Properties

    #region Methods
    #endregion // Methods
    }

}
