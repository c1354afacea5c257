// Host stand-in: the file dialogs. No screen here: the file chosen is the one set in ChosenFile beforehand
// (a script or test sets it), else the dialog is cancelled.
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
    }
}
