// Host stand-in: the project's file registry: file types, file references in the project's folder, and their container associations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement
{
    [DataEntity("FileType")]
    public partial class FileTypeEntity : DataObject
    {
        protected FileTypeEntity() { }
        public FileTypeEntity(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Description;
        [Spec] public string Image;
        [Spec] public string[] Extensions;
        [Spec(IsPersistent = false)] public Type ImportCommand;
    }

    [DataEntity("FileReference")]
    public partial class FileReference : DataObject
    {
        protected FileReference() { }
        public FileReference(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Location;
        [Spec] public string FileName;
        [Spec] public DataReference FileType;
        [Spec] public List<DataContainerReference> AssociatedContainers = new List<DataContainerReference>();
    }

    public partial class FileTypeRepository
    {
        public Dictionary<string, FileTypeEntity> Templates { get; } = new Dictionary<string, FileTypeEntity>();

        public void RegisterFileTypeTemplate(string type, string parentType, string description, string image, Type importCommand, params string[] extensions)
        {
            Templates[type] = new FileTypeEntity(type, null) { Description = description, Image = image, ImportCommand = importCommand, Extensions = extensions };
        }
    }

    /// <summary>Where the project keeps its files.</summary>
    public partial class FileManager
    {
        public const string FilesContainer = "Files";

        public FileManager(string projectDirectory) { ProjectDirectory = Path.GetFullPath(projectDirectory); }

        public string ProjectDirectory { get; set; }
        public string DesignPointWorkDirectoryName { get { return "dp0"; } }
        public string BaseDesignPointDirectoryName { get { return "dp0"; } }

        public string GetProjectDirectoryPath() { return ProjectDirectory; }

        public string GetActiveAddinDirectoryPath(string systemId, string addinDirectory)
        {
            var path = Path.Combine(ProjectDirectory, DesignPointWorkDirectoryName, systemId ?? "", addinDirectory ?? "");
            Directory.CreateDirectory(path);
            return path;
        }

        public string GetPhysicalFilePath(IQueryContext context, DataReference file)
        {
            return (string)context.Project.GetProperty(file, "Location");
        }
    }

    /// <summary>Registry lookups shared by the file commands.</summary>
    public static partial class FileRegistry
    {
        public static DataObjectContainer Container(Project project, string name)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer(name), name);
        }

        public static FileReference Find(Project project, string path)
        {
            var full = Path.GetFullPath(path);
            return Container(project, FileManager.FilesContainer).GetDataObjectsByType<FileReference>()
                .FirstOrDefault(f => string.Equals(f.Location, full, StringComparison.Ordinal));
        }

        public static DataReference GetFileType(Project project, FileTypeRepository repository, string name)
        {
            var container = Container(project, "FileTypes");
            var existing = container.GetDataObjectsByType<FileTypeEntity>().FirstOrDefault(t => t.Name == name);
            if (existing != null) return existing.GetDataReference();
            FileTypeEntity template;
            if (repository == null || !repository.Templates.TryGetValue(name, out template)) return null;
            var entity = new FileTypeEntity(name, container) { Description = template.Description, Image = template.Image, Extensions = template.Extensions, ImportCommand = template.ImportCommand };
            return entity.GetDataReference();
        }
    }
}
