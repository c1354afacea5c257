// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Persistence
{
    public partial class StorageObject
    {
        public void RenameSubObject(string oldName, string oldSubName, string newName, string newSubName)
        {
            foreach (var child in _children)
            {
                if (child.Name == oldName && child.SubName == oldSubName)
                {
                    child.Name = newName;
                    child.SubName = newSubName;
                }
            }
        }

        /// <summary>Migration handlers read a value with a flag telling whether it is there.</summary>
        Melmedex.Utilities.MethodResult<string> IStorageObjectWriter.TryReadString(string key)
        {
            string value = TryReadString(key);
            return new Melmedex.Utilities.MethodResult<string>(value != null, value);
        }
    }
}
