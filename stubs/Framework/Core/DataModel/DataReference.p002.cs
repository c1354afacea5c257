// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        public string BaseName { get { return Name; } }
    }
}
