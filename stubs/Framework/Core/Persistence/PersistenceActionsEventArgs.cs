// Host stand-in: event data when the project is about to be saved or loaded.
namespace Melmedex.Core.Persistence
{
    public partial class PersistenceActionsEventArgs : System.EventArgs
    {
        public PersistenceActionsEventArgs(PersistenceActions action) { Action = action; }
        public PersistenceActions Action { get; private set; }
    }
}
