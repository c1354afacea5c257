// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>Gives the sub-objects of one name and sub-name another name and sub-name.</summary>
        void RenameSubObject(string oldName, string oldSubName, string newName, string newSubName);
    }
}
