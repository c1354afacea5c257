// Host stand-in: a file type an add-in registers (description, extensions, icon, import command),
// kept in the file type repository.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeTemplateRecord
    {
        private readonly FileTypeRepository _repository;
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string[] Extensions { get; private set; } = new string[0];
        public string Icon { get; private set; }
        public Type ImportFileCommand { get; private set; }

        public FileTypeTemplateRecord(FileTypeRepository repository, string name) { _repository = repository; Name = name; Register(); }

        public FileTypeTemplateRecord SetDescription(string value) { Description = value; Register(); return this; }
        public FileTypeTemplateRecord SetExtensions(string[] value) { Extensions = value; Register(); return this; }
        public FileTypeTemplateRecord SetIcon(string value) { Icon = value; Register(); return this; }
        public FileTypeTemplateRecord SetImportFileCommand(Type value) { ImportFileCommand = value; Register(); return this; }

        private void Register() { _repository.RegisterFileTypeTemplate(Name, null, Description, Icon, ImportFileCommand, Extensions); }
    }
}
