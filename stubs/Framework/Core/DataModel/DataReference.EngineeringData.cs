// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>The name without the "#id" or " n" that tells apart objects of the same base name (e.g. "Density" of
        /// "Density#115", "TFF" of the system "TFF 2").</summary>
        public string BaseName { get { var name = Name; int hash = name == null ? -1 : name.LastIndexOf('#'); return hash > 0 ? name.Substring(0, hash) : name == null ? null : System.Text.RegularExpressions.Regex.Replace(name, @" \d+$", ""); } }
    }
}
