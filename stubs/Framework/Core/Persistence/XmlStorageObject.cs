// Host stand-in: a storage object kept as XML text.
using System;

namespace Melmedex.Core.Persistence
{
    public class XmlStorageObject : StorageObject
    {
        public XmlStorageObject(string name, string subName) : base(name, subName) { }
        private string WriteObjectToXmlString() { return ToXml().ToString(); }
    }
}
