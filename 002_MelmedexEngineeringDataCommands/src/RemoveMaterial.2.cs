using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;


namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Read input parameters and properties for type RemoveMaterial.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveMaterialEntityReader
  {
    public const string TypeString = "RemoveMaterial";

    protected readonly DataReference _entity;

    private readonly IReadDataModel _project;

    public RemoveMaterialEntityReader(DataReference entityReference, IReadDataModel project)
    {
      if (entityReference.Type != TypeString) throw new ArgumentException("entityReference", "Expected entity of type " + TypeString + ", got " + entityReference.DataIdentifier);

      _entity = entityReference;
      _project = project;
    }
  }

  /// <summary>
  /// Read and write input parameters and properties for type RemoveMaterial.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveMaterialEntityWriter : RemoveMaterialEntityReader
  {
    private readonly Project _project;

    public RemoveMaterialEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
    {
      _project = project;
    }
  }
}
