// Host stand-in: the host's message box; without a user interface the default answer is given.
namespace Melmedex.UI.Toolkit
{
    public static class MessageBox
    {
        public static DialogResult Show(object owner, string text, string caption, MessageBoxType type, MessageBoxButtons buttons)
        {
            return buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK;
        }
    }
}
