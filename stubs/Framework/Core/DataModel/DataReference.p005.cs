// Host stand-in: members part 005 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>The referenced object's name without any index suffix.</summary>
        public string BaseName { get { return Name; } }
    }
}
