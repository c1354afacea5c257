// Host stand-in: an ordered set of data references, as a data object property holds it.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel
{
    public partial interface IDataReferenceSet : IEnumerable<DataReference> { }

    public partial class DataReferenceSet : List<DataReference>, IDataReferenceSet
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(references.Distinct()) { }
    }
}
