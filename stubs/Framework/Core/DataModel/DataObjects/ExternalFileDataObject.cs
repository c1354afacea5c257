// Host stand-in: an external file of a cell.
namespace Melmedex.Core.DataModel.DataObjects
{
    public class ExternalFileDataObject : ExternalPathDataObject
    {
        protected ExternalFileDataObject() { }
        public ExternalFileDataObject(string name, DataObjectContainer container, DataReference target, ExternalPathArchiveOption archiveOption, bool isDirectoryContent)
            : base(name, container, target, archiveOption) { }
    }
}
