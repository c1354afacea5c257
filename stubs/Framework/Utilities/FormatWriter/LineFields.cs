// Host stand-in: the fields of one line of a CSV file.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities.FormatWriter
{
    public partial class LineFields
    {
        public LineFields(IEnumerable<object> fields) { Fields = fields.ToList(); }
        public LineFields(IEnumerable<string> fields) : this(fields.Cast<object>()) { }
        public List<object> Fields { get; private set; }
    }
}
