// Host stand-in: what a GUI item's enabling callback is asked with, and what it sets.
using Melmedex.Core.Commands;

namespace Melmedex.UI
{
    public class GuiInformationContext
    {
        public GuiInformationContext(Views.View view, IQueryContext queryContext) { View = view; QueryContext = queryContext; }
        public Views.View View { get; private set; }
        public IQueryContext QueryContext { get; private set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
}
