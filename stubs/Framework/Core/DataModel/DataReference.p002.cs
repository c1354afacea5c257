// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>The name without the "#id" that tells apart objects of the same base name (e.g. "Density" of "Density#115").</summary>
        public string BaseName { get { var name = Name; int hash = name == null ? -1 : name.LastIndexOf('#'); return hash > 0 ? name.Substring(0, hash) : name; } }
    }
}
