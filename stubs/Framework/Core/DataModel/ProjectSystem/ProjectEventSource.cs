// Host stand-in: events of the project as a whole.
using System;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public class ProjectEventSource
    {
        public event EventHandler<PersistenceActionsEventArgs> PersistenceStateChanging;

        public void RaisePersistenceStateChanging(PersistenceActionsEventArgs args)
        {
            var handler = PersistenceStateChanging;
            if (handler != null) handler(this, args);
        }
    }
}
