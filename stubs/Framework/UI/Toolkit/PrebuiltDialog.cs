// Host stand-in: a dialog with standard buttons around a control. No screen: ShowDialog answers with the
// first of No, Cancel, OK the dialog has, so a question is declined, unless "Yes" or "OK" was given beforehand
// (Answers, a journal's Choice): then the dialog is accepted (OK).
namespace Melmedex.UI.Toolkit
{
    public class PrebuiltDialog : Dialog
    {
        public PrebuiltDialog(DialogButtons buttons) { Buttons = buttons; }

        public DialogButtons Buttons { get; private set; }

        public new DialogResult ShowDialog()
        {
            DialogResult = Answers.Contains("Yes") || Answers.Contains("OK") ? DialogResult.OK
                         : (Buttons & DialogButtons.No) != 0 ? DialogResult.No
                         : (Buttons & DialogButtons.Cancel) != 0 ? DialogResult.Cancel : DialogResult.OK;
            return DialogResult;
        }

        public new DialogResult ShowDialog(object owner) { return ShowDialog(); }
    }
}
