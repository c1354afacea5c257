// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>Reads the form ToString writes: "container/type:name".</summary>
        public static DataIdentifier Parse(string text)
        {
            int slash = text.IndexOf('/');
            string rest = text.Substring(slash + 1);
            int colon = rest.IndexOf(':');
            return new DataIdentifier(text.Substring(0, slash), colon < 0 ? rest : rest.Substring(0, colon), colon < 0 ? null : rest.Substring(colon + 1));
        }
    }
}
