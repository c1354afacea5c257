// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public string Name { get { return ContainerReference == null ? null : ContainerReference.Name; } }


    }
}
