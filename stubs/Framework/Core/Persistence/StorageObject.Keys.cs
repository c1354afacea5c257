// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence
{
    public partial class StorageObject
    {
        public IEnumerable<string> Keys { get { return _values.Keys.ToList(); } }
    }
}
