// Host stand-in: a table of the project report and its cells.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectReporting.Data
{
    [DataEntity("ReportTable")]
    public class ReportTable : DataObject
    {
        public ReportTable() { }
        public ReportTable(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public DataReference Source { get; set; }
        [Spec] public int RowDimension { get; set; }
        [Spec] public int ColumnDimension { get; set; }
        [Spec] public List<DataReference> Entries { get; set; } = new List<DataReference>();
    }

    [DataEntity("ReportTableEntry")]
    public class ReportTableEntry : DataObject
    {
        public ReportTableEntry() { }
        public ReportTableEntry(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Text { get; set; }
        [Spec] public CellJustification Justification { get; set; }
        [Spec] public int Row { get; set; }
        [Spec] public int Column { get; set; }
    }
}
