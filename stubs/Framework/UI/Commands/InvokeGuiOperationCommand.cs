// Host stand-in: what a user's choice of a context-menu entry does: selects the component (or file) and invokes the
// GUI operation registered under that name on it. FilePath answers the file dialog it opens, Choice its list dialogs
// (several answers separated by ';').
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Commands
{
    [Command("InvokeGuiOperation", Exposure = ExposureLevel.Public)]
    public class InvokeGuiOperationCommand : ICommand
    {
        [Parameter] public string Name;
        [Parameter] public object Component;
        [Parameter(IsOptional = true)] public string FilePath;
        [Parameter(IsOptional = true)] public string Choice;
        [Parameter(IsReturnValue = true)] public Output<string> Operation;

        public void Execute(IFullContext context)
        {
            var view = UIManager.Instance.Select(context, Component);
            FileDialog.ChosenFile = FilePath;
            if (Choice != null) Dialog.Answers.AddRange(Choice.Split(';'));
            try
            {
                Operation.Set(UIManager.Instance.InvokeOperation(Name, view, context).GetType().Name);
            }
            finally
            {
                FileDialog.ChosenFile = null;
                Dialog.Answers.Clear();
            }
        }
    }
}
