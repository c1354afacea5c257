// Host stand-in: the host utility library's read-only dictionary.
using System.Collections.Generic;

namespace Melmedex.Utilities.Collections
{
    public partial class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }
    }
}
