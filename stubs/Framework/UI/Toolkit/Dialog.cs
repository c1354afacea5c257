// Host stand-in: a dialog window. There is no screen: ShowDialog puts the answers given beforehand (Answers,
// a journal's arguments) into the dialog's lists, then clicks its OK button when it has one, and gives back
// DialogResult as the dialog's own code set it (None unless a button handler ran).
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public class Dialog : Control
    {
        /// <summary>The answers the next dialogs take: items to select in their lists.</summary>
        public static List<string> Answers { get; } = new List<string>();

        public Drawing.Size Size { get; set; }
        public DialogStyle Style { get; set; }
        public DialogResult DialogResult { get; set; }
        public Control Content { get; private set; }
        public List<Control> Controls { get; } = new List<Control>();

        public void SetControl(Control control) { Content = control; }

        public DialogResult ShowDialog(object owner)
        {
            // its own controls, then those laid out in its content, in order (a list's choice may fill the next list)
            var controls = Controls.Concat(Content is TableLayoutPanel ? ((TableLayoutPanel)Content).Controls : Enumerable.Empty<Control>()).ToList();
            foreach (var list in controls.OfType<ComboBox>())
            {
                int index = list.Items.FindIndex(item => Answers.Contains(item));
                if (index >= 0) list.SelectedIndex = index;
            }
            var ok = controls.OfType<Button>().FirstOrDefault(b => (b.Text ?? "").Replace("&", "") == "OK");
            if (ok != null) ok.PerformClick();
            return DialogResult;
        }

        public DialogStartLocation StartLocation { get; set; }

        public DialogResult ShowDialog() { return ShowDialog(null); }

        public enum DialogStartLocation { Default, DisplayCentered, CenterScreen, OwnerCentered }

        public void Hide() { }

        public void Close()
        {
            var closing = new WindowCloseEventArgs();
            OnBeforeClose(closing);
            if (!closing.Cancel) OnClosed(new EventArgs());
        }

        protected virtual void OnBeforeClose(WindowCloseEventArgs args) { }
        protected virtual void OnClosed(EventArgs args) { }
    }
}
