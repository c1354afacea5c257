// Host stand-in: what the host hands a GUI operation asked whether its menu entry shows.
using Melmedex.Core.Commands;

namespace Melmedex.UI
{
    public class GuiInformationContext
    {
        public GuiInformationContext(Views.View view, IQueryContext queryContext)
        {
            View = view;
            QueryContext = queryContext;
            Visible = true;
            Enabled = true;
        }

        public Views.View View { get; private set; }
        public IQueryContext QueryContext { get; private set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
    }
}
