// Host stand-in: the file dialogs. No screen here: the file chosen is the one set in ChosenFile beforehand
// (a journal's argument or a test sets it); else an open dialog is cancelled and a save dialog takes its
// default name in its directory (the project's folder when it has none).
using System.IO;

namespace Melmedex.UI.Toolkit
{
    public static class FileDialog
    {
        public static string ChosenFile { get; set; }

        public static DialogResult ShowOpenDialog(object owner, string directory, string filter, out string fileName)
        {
            return ShowOpenDialog(owner, directory, filter, FileDialogOptions.None, out fileName);
        }

        public static DialogResult ShowOpenDialog(object owner, string directory, string filter, FileDialogOptions options, out string fileName)
        {
            fileName = ChosenFile;
            ChosenFile = null;
            return string.IsNullOrEmpty(fileName) ? DialogResult.Cancel : DialogResult.OK;
        }

        public static DialogResult ShowOpenDialog(object owner, string directory, string filter, FileDialogFlags flags, out string fileName)
        {
            return ShowOpenDialog(owner, directory, filter, FileDialogOptions.None, out fileName);
        }

        public static DialogResult ShowFileDialog(object owner, bool save, string directory, string filter, int filterIndex, out string fileName, out int selectedFilterIndex, string title, string defaultFileName, bool confirmOverwrite)
        {
            selectedFilterIndex = filterIndex;
            if (string.IsNullOrEmpty(ChosenFile) && save && !string.IsNullOrEmpty(defaultFileName))
                ChosenFile = Path.Combine(directory ?? Melmedex.Core.DataModel.ProjectSystem.ProjectHolder.Current.FileManager.ProjectDirectory, defaultFileName);
            return ShowOpenDialog(owner, directory, filter, FileDialogOptions.None, out fileName);
        }
    }
}
