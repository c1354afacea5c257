// Host stand-in: a view of the user interface: what is selected in it and where containers are drawn.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    public class View
    {
        public string Name { get; set; }
        public ViewModel Model { get; set; }
        public Dictionary<DataContainerReference, List<Coordinate>> CoordinateMap { get; } = new Dictionary<DataContainerReference, List<Coordinate>>();
        public List<object> SelectedItems { get; } = new List<object>();
        public Selection<T> GetSelection<T>() { return new Selection<T>(SelectedItems); }
        /// <summary>The first selected container of the given container type, or null.</summary>
        public DataContainerReference GetSelectedContainerByEntityType(IReadDataModel project, string entityType)
        {
            foreach (var item in SelectedItems)
                if (item is DataContainerReference c && project.GetContainerType(c) == entityType) return c;
            return null;
        }

        public T GetSingleUISelection<T>() where T : class
        {
            foreach (var item in SelectedItems) if (item is T t) return t;
            return null;
        }
    }
}
