// Host stand-in: an ordered set of data references, as a data object property holds it.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet : List<DataReference>
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(references) { }
    }
}
