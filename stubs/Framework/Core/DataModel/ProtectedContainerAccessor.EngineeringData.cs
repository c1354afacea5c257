// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel
{
    public partial class ProtectedContainerAccessor
    {
        /// <summary>The type of the container (read before it is gone).</summary>
        public string GetContainerType() { return _type; }
    }
}
