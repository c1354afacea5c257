/*
 * Extends the command-context base with the action state and the previous design point reference,
 * both read-only.
 */
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces
{
    public abstract class BaseDesignPointChangedProviderEventArgs : BaseCommandContextProviderEventArgs
    {
        public abstract ActionState ActionState { get; }
        public abstract Core.DataModel.DataReference PreviousDesignPoint { get; }
    }
}
