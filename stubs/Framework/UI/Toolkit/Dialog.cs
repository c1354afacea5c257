// Host stand-in: a dialog window. There is no screen: ShowDialog shows nothing and leaves DialogResult
// as the dialog's own code set it (None unless a button handler ran).
namespace Melmedex.UI.Toolkit
{
    public class Dialog : Control
    {
        public Drawing.Size Size { get; set; }
        public DialogStyle Style { get; set; }
        public DialogResult DialogResult { get; set; }
        public Control Content { get; private set; }

        public void SetControl(Control control) { Content = control; }

        public DialogStartLocation StartLocation { get; set; }

        public DialogResult ShowDialog(object owner) { return DialogResult; }

        public DialogResult ShowDialog() { return DialogResult; }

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
