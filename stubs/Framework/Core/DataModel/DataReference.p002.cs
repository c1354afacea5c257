// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        public string BaseName { get { return Name; } }
    }

    public partial class DataIdentifier
    {
        /// <summary>Reads the form ToString writes ("container/type:name").</summary>
        public static DataIdentifier Parse(string text)
        {
            var slash = text.IndexOf('/');
            var colon = text.IndexOf(':', slash + 1);
            return new DataIdentifier(text.Substring(0, slash), text.Substring(slash + 1, colon - slash - 1), text.Substring(colon + 1));
        }
    }
}
