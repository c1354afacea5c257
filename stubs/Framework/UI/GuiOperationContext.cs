// Host stand-in: what the host hands a GUI operation it invokes: the view with its selection and the command context.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI
{
    public class GuiOperationContext
    {
        public GuiOperationContext(Views.View view, IFullContext commandContext)
        {
            View = view;
            CommandContext = commandContext;
        }

        public Views.View View { get; private set; }
        public IFullContext CommandContext { get; private set; }
        public IQueryContext QueryContext { get { return CommandContext; } }
        public Project Project { get { return CommandContext.Project; } }
        public Workspaces.Workspace Workspace { get { return Workspaces.Workspace.Current; } }
    }
}
