// Host stand-in: one row of the property table: the entity, the spec the row shows and its values.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    public class PropertyRecord
    {
        public PropertyRecord(DataReference entity, DataSpec spec, string memberName, string[] values, bool isReadOnly, int position)
        {
            Entity = entity; Spec = spec; MemberName = memberName; Values = values; IsReadOnly = isReadOnly; Position = position;
        }
        public DataReference Entity { get; private set; }
        public DataSpec Spec { get; private set; }
        public string MemberName { get; private set; }
        public string[] Values { get; private set; }
        public bool IsReadOnly { get; private set; }
        public int Position { get; private set; }
    }
}
