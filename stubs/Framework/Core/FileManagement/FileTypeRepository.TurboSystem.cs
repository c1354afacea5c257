// Host stand-in: members part 005 calls.
namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeRepository
    {
        public FileTypeTemplateRecord AddFileTypeTemplate(string name) { return new FileTypeTemplateRecord(this, name); }
    }
}
