// Host stand-in: the host's Save menu operation; headless it saves a project that has a file and asks nothing.
using Melmedex.Core.Commands;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI
{
    public class SaveProjectOperation : IGuiOperation
    {
        public void GuiItemCallBack(GuiInformationContext guiInformation) { }

        public void Invoke(GuiOperationContext context)
        {
            string file = context.Project.FileManager.ProjectFile;
            if (file != null) context.CommandContext.InvokeAsync(new Melmedex.ProjectSchematic.Commands.SaveProjectCommand { FilePath = file }).Wait();
        }
    }
}
