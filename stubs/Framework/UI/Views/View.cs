// Host stand-in: a view of the user interface: what is selected in it and where containers are drawn.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    public class View
    {
        /// <summary>An operation the UI thread runs.</summary>
        public delegate void OperationDelegate();

        public string Name { get; set; }
        public ViewModel Model { get; set; }
        public Dictionary<DataContainerReference, List<Coordinate>> CoordinateMap { get; } = new Dictionary<DataContainerReference, List<Coordinate>>();
        public List<object> SelectedItems { get; } = new List<object>();
        /// <summary>The workspace the view sits in (its status line).</summary>
        public Workspaces.Workspace Workspace { get { return Workspaces.Workspace.Current; } }
        /// <summary>The view's images by name (none are loaded headless).</summary>
        public ImageSet Images { get; } = new ImageSet();

        public class ImageSet { public object this[string name] { get { return null; } } }
        public UISelection<T> GetSelection<T>() { return new UISelection<T>(SelectedItems); }
        /// <summary>The project the view shows.</summary>
        public Melmedex.Core.DataModel.ProjectSystem.Project Project { get { return Melmedex.Core.DataModel.ProjectSystem.ProjectHolder.Current; } }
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
