// Host stand-in: what a GUI operation runs with: the view it was invoked from and a command context.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI
{
    public class GuiOperationContext
    {
        public GuiOperationContext(Views.View view, IFullContext commandContext) { View = view; CommandContext = commandContext; }
        public Views.View View { get; private set; }
        public IFullContext CommandContext { get; private set; }
        public Project Project { get { return CommandContext.Project; } }
        public IQueryContext QueryContext { get { return CommandContext; } }
        public Workspaces.Workspace Workspace { get { return Workspaces.Workspace.Current; } }
    }
}
