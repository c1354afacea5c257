// Host stand-in: members part 005 calls.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The data-object container an add-in keeps under its key.</summary>
        public DataObjectContainer GetContainerObject(DataContainerReference reference, ContainerKey key)
        {
            return GetContainerObject(reference, (object)key) as DataObjectContainer;
        }
    }
}
