// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Persistence
{
    public partial class StorageObject
    {
        /// <summary>Migration handlers read a value with a flag telling whether it is there.</summary>
        Melmedex.Utilities.MethodResult<string> IStorageObjectWriter.TryReadString(string key)
        {
            string value = TryReadString(key);
            return new Melmedex.Utilities.MethodResult<string>(value != null, value);
        }
    }
}
