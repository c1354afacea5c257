// Host stand-in: the items of one kind selected in a view.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Views
{
    public class Selection<T>
    {
        public Selection(IEnumerable<object> items) { Items = items.OfType<T>().ToList(); }
        public IList<T> Items { get; private set; }
    }
}
