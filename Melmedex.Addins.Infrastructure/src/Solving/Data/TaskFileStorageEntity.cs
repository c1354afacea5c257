using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
  /// <summary>
  /// Strongly typed implementation of TaskFileStorageEntityReader
  /// </summary>
  ///<remarks>
  /// This class is generated.
  ///</remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class TaskFileStorageEntityReader
  {
    /// <summary>
    /// The type name of the TaskFileStorageEntity
    /// </summary>
    public const string TypeString = "TaskFileStorage";

    /// <summary>
    /// The entity this class is wrapping
    /// </summary>
    protected readonly DataReference _entity;

    /// <summary>
    /// The current project
    /// </summary>
    private readonly IReadDataModel _project;

    /// <summary>
    /// Creates a new instance of this class
    /// </summary>
    /// <param name="entityReference">An entity reference to wrap</param>
    /// <param name="project">The current project</param>
    public TaskFileStorageEntityReader(DataReference entityReference, IReadDataModel project)
    {
      if(entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.DataIdentifier, "entityReference");
      }
      _entity = entityReference;
      _project = project;
    }

    /// <summary>
    /// Gets the FileName property
    /// </summary>
    public string FileName
    {
      get
      {
        return (string)_project.GetProperty(_entity, "FileName");
      }
    }

    /// <summary>
    /// Gets the SpecialTag property
    /// </summary>
    public string SpecialTag
    {
      get
      {
        return (string)_project.GetProperty(_entity, "SpecialTag");
      }
    }

    /// <summary>
    /// Gets the OriginalType property
    /// </summary>
    public string OriginalType
    {
      get
      {
        return (string)_project.GetProperty(_entity, "OriginalType");
      }
    }

    /// <summary>
    /// Gets the PollingInterval property
    /// </summary>
    public int PollingInterval
    {
      get
      {
        return (int)_project.GetProperty(_entity, "PollingInterval");
      }
    }

    /// <summary>
    /// Gets the FileType property
    /// </summary>
    public object FileType
    {
      get
      {
        return _project.GetProperty(_entity, "FileType");
      }
    }

    /// <summary>
    /// Gets the FileName property
    /// </summary>
    public static string GetFileName(DataReference entity, IReadDataModel project)
    {
      return new TaskFileStorageEntityReader(entity, project).FileName;
    }
    /// <summary>
    /// Sets the FileName property
    /// </summary>
    public static void SetFileName(DataReference entity, string FileName, Project project)
    {
      new TaskFileStorageEntityWriter(entity, project).FileName = FileName;
    }

    /// <summary>
    /// Gets the SpecialTag property
    /// </summary>
    public static string GetSpecialTag(DataReference entity, IReadDataModel project)
    {
      return new TaskFileStorageEntityReader(entity, project).SpecialTag;
    }
    /// <summary>
    /// Sets the SpecialTag property
    /// </summary>
    public static void SetSpecialTag(DataReference entity, string SpecialTag, Project project)
    {
      new TaskFileStorageEntityWriter(entity, project).SpecialTag = SpecialTag;
    }

    /// <summary>
    /// Gets the OriginalType property
    /// </summary>
    public static string GetOriginalType(DataReference entity, IReadDataModel project)
    {
      return new TaskFileStorageEntityReader(entity, project).OriginalType;
    }
    /// <summary>
    /// Sets the OriginalType property
    /// </summary>
    public static void SetOriginalType(DataReference entity, string OriginalType, Project project)
    {
      new TaskFileStorageEntityWriter(entity, project).OriginalType = OriginalType;
    }

    /// <summary>
    /// Gets the PollingInterval property
    /// </summary>
    public static int GetPollingInterval(DataReference entity, IReadDataModel project)
    {
      return new TaskFileStorageEntityReader(entity, project).PollingInterval;
    }
    /// <summary>
    /// Sets the PollingInterval property
    /// </summary>
    public static void SetPollingInterval(DataReference entity, int PollingInterval, Project project)
    {
      new TaskFileStorageEntityWriter(entity, project).PollingInterval = PollingInterval;
    }

    /// <summary>
    /// Gets the FileType property
    /// </summary>
    public static object GetFileType(DataReference entity, IReadDataModel project)
    {
      return new TaskFileStorageEntityReader(entity, project).FileType;
    }
    /// <summary>
    /// Sets the FileType property
    /// </summary>
    public static void SetFileType(DataReference entity, object FileType, Project project)
    {
      new TaskFileStorageEntityWriter(entity, project).FileType = FileType;
    }

  }

  /// <summary>
  /// Strongly typed implementation of TaskFileStorageEntityWriter
  /// </summary>
  ///<remarks>
  /// This class is generated.
  ///</remarks>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class TaskFileStorageEntityWriter : TaskFileStorageEntityReader
  {
    /// <summary>
    /// The current project
    /// </summary>
    private readonly Project _project;

    /// <summary>
    /// Creates a new instance of this class
    /// </summary>
    /// <param name="entityReference">An entity reference to wrap</param>
    /// <param name="project">The current project</param>
    public TaskFileStorageEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
    {
      _project = project;
    }

    /// <summary>
    /// Gets or sets the FileName property
    /// </summary>
    public new string FileName
    {
      get
      {
        return base.FileName;
      }
      set
      {
        _project.SetProperties(
          _entity,
          new Dictionary<string, object>
          {
            { "FileName" , value }
          });
      }
    }

    /// <summary>
    /// Gets or sets the SpecialTag property
    /// </summary>
    public new string SpecialTag
    {
      get
      {
        return base.SpecialTag;
      }
      set
      {
        _project.SetProperties(
          _entity,
          new Dictionary<string, object>
          {
            { "SpecialTag" , value }
          });
      }
    }

    /// <summary>
    /// Gets or sets the OriginalType property
    /// </summary>
    public new string OriginalType
    {
      get
      {
        return base.OriginalType;
      }
      set
      {
        _project.SetProperties(
          _entity,
          new Dictionary<string, object>
          {
            { "OriginalType" , value }
          });
      }
    }

    /// <summary>
    /// Gets or sets the PollingInterval property
    /// </summary>
    public new int PollingInterval
    {
      get
      {
        return base.PollingInterval;
      }
      set
      {
        _project.SetProperties(
          _entity,
          new Dictionary<string, object>
          {
            { "PollingInterval" , value }
          });
      }
    }

    /// <summary>
    /// Gets or sets the FileType property
    /// </summary>
    public new object FileType
    {
      get
      {
        return base.FileType;
      }
      set
      {
        _project.SetProperties(
          _entity,
          new Dictionary<string, object>
          {
            { "FileType" , value }
          });
      }
    }
  }
}
