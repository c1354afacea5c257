// Host stand-in: members part 005 calls.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The data-object container an add-in keeps under its key; a container kept under no such key is refused.</summary>
        public DataObjectContainer GetContainerObject(DataContainerReference reference, ContainerKey key)
        {
            var entry = Find(reference);
            if (entry != null && !entry.Objects.ContainsKey(key)) throw new System.ArgumentException("The container " + reference + " is not kept under that key.");
            return GetContainerObject(reference, (object)key) as DataObjectContainer;
        }
    }
}
