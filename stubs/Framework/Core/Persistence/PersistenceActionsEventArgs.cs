// Host stand-in: event data when the project is about to be saved or loaded.
namespace Melmedex.Core.Persistence
{
    public partial class PersistenceActionsEventArgs : System.EventArgs
    {
        public PersistenceActionsEventArgs(string action) { Action = action; }
        public string Action { get; private set; }
    }
}
