// Host stand-in: a stored object read from a project's XML, knowing the object it sits in.
namespace Melmedex.Core.Persistence
{
    public class XmlStorageObject : StorageObject
    {
        public XmlStorageObject(string name, string subName) : base(name, subName) { }
        public XmlStorageObject(string name, string subName, StorageObject parentObject) : base(name, subName) { ParentObject = parentObject; }

        public StorageObject ParentObject { get; private set; }

        private string WriteObjectToXmlString() { return ToXml().ToString(); }
    }
}
