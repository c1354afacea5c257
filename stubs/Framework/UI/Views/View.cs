// Host stand-in: the schematic view and what is selected in it.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    public class View
    {
        public List<object> SelectedItems { get; } = new List<object>();

        public View(params object[] selection) { SelectedItems.AddRange(selection); }

        public Selection<T> GetSelection<T>() { return new Selection<T>(SelectedItems.OfType<T>().ToList()); }

        /// <summary>The first selected container of the given container type, or null.</summary>
        public DataContainerReference GetSelectedContainerByEntityType(IReadDataModel project, string entityType)
        {
            return SelectedItems.OfType<DataContainerReference>().FirstOrDefault(c => project.GetContainerType(c) == entityType);
        }

        public class Selection<T>
        {
            public Selection(List<T> items) { Items = items; }
            public List<T> Items { get; private set; }
        }
    }
}
