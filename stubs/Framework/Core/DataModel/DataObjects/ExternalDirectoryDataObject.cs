// Host stand-in: an external folder of a cell.
namespace Melmedex.Core.DataModel.DataObjects
{
    public class ExternalDirectoryDataObject : ExternalPathDataObject
    {
        protected ExternalDirectoryDataObject() { }
    }
}
