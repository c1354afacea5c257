// Host stand-in: the items of one kind selected in a view.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI
{
    public class UISelection<T> : IEnumerable<T>
    {
        public UISelection(IEnumerable<object> items) { Items = items.OfType<T>().ToList(); }
        public IList<T> Items { get; private set; }
        public int Count { get { return Items.Count; } }
        public T this[int index] { get { return Items[index]; } }
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
