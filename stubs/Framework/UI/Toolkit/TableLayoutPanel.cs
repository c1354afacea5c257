// Host stand-in: a grid of controls.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public class TableLayoutPanel : Control
    {
        public SizeList Columns { get; } = new SizeList();
        public SizeList Rows { get; } = new SizeList();
        public ControlList Controls { get; } = new ControlList();

        public class SizeList : List<KeyValuePair<TableLayoutSizeType, float>>
        {
            public void Add(TableLayoutSizeType type, float size) { Add(new KeyValuePair<TableLayoutSizeType, float>(type, size)); }
        }

        public class ControlList : List<Control>
        {
            public void Add(Control control, int row, int column) { Add(control); }
            public void Add(Control control, int row, int column, int rowSpan, int columnSpan) { Add(control); }
        }
    }
}
