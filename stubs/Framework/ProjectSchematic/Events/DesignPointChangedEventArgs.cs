// Host stand-in: event data when the active design point changes.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointChangedEventArgs : CommandContextEventArgs
    {
        public DesignPointChangedEventArgs(IFullContext context, ActionState actionState, DataReference previousDesignPoint) : base(context)
        {
            ActionState = actionState;
            PreviousDesignPoint = previousDesignPoint;
        }

        public ActionState ActionState { get; private set; }
        public DataReference PreviousDesignPoint { get; private set; }
    }
}
