// Host stand-in: a drop-down list; setting SelectedIndex raises SelectionChanged.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public class ComboBox : Control
    {
        int _selectedIndex = -1;

        public List<string> Items { get; } = new List<string>();
        public event ComboBoxSelectionChangedEventDelegate SelectionChanged;

        public void AddItem(string item) { Items.Add(item); }
        public void Clear() { Items.Clear(); _selectedIndex = -1; }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                if (SelectionChanged != null) SelectionChanged(this, new EventArgs());
            }
        }

        public string SelectedText { get { return _selectedIndex >= 0 && _selectedIndex < Items.Count ? Items[_selectedIndex] : null; } }
    }
}
