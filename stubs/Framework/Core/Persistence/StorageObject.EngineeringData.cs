// Host stand-in: members part 002 calls.
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectReader
    {
        MethodResult<bool> TryReadBoolean(string key);
    }

    public partial interface IStorageObjectWriter
    {
        MethodResult<bool> TryReadBoolean(string key);
        void WriteBoolean(string key, bool value);
        MethodResult<IStorageObjectWriter> TryReadSubObjectForWrites(string name);
        void DeleteSubObject(string name, string subName);
    }

    public partial class StorageObject
    {
        public MethodResult<bool> TryReadBoolean(string key) { string v = TryReadString(key); bool b; return new MethodResult<bool>(v != null && bool.TryParse(v, out b), v != null && bool.TryParse(v, out b) && b); }
        public void WriteBoolean(string key, bool value) { WriteString(key, value.ToString()); }
        public MethodResult<IStorageObjectWriter> TryReadSubObjectForWrites(string name)
        {
            var child = Children.FirstOrDefault(c => c.Name == name);
            return new MethodResult<IStorageObjectWriter>(child != null, child);
        }
        public void DeleteSubObject(string name, string subName) { Children.RemoveAll(c => c.Name == name && c.SubName == subName); }
    }
}
