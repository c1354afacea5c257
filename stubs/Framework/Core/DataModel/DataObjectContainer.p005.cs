// Host stand-in: members part 005 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Tells the project the container's data changed outside a command (no-op here:
        /// the stand-in reads the objects directly).</summary>
        public void SignalUpdated() { }
    }
}
