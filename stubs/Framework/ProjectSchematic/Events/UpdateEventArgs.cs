// Host stand-in: event data of a project update: its phase, whether it runs remotely, and the design points it updates.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class UpdateEventArgs : CommandContextEventArgs
    {
        public UpdateEventArgs(IFullContext context, ActionState actionState, bool isRemoteUpdate, IList<DataReference> designPointsToUpdate) : base(context)
        {
            ActionState = actionState;
            IsRemoteUpdate = isRemoteUpdate;
            DesignPointsToUpdate = designPointsToUpdate;
        }

        public ActionState ActionState { get; private set; }
        public bool IsRemoteUpdate { get; private set; }
        public IList<DataReference> DesignPointsToUpdate { get; private set; }
    }
}
