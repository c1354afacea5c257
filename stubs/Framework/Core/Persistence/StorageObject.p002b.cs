// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        void RenameSubObject(string oldName, string oldSubName, string newName, string newSubName);
    }

    public partial class StorageObject
    {
        public IEnumerable<string> Keys { get { return _values.Keys.ToList(); } }
        public void RenameSubObject(string oldName, string oldSubName, string newName, string newSubName)
        {
            foreach (var child in _children.Where(c => c.Name == oldName && c.SubName == oldSubName)) { child.Name = newName; child.SubName = newSubName; }
        }
    }
}
