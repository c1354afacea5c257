// Host stand-in: arguments a GUI operation is invoked with, by name; a missing one is null.
using System.Collections.Generic;

namespace Melmedex.UI
{
    public class GuiOperationArgs
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object value; return values.TryGetValue(name, out value) ? value : null; }
            set { values[name] = value; }
        }
    }
}
