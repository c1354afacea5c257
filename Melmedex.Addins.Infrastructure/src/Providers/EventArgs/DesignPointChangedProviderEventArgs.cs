/*
 * Adapts a schematic design-point-changed event to the provider base type. Its context, action
 * state and previous design point are each read through from the wrapped arguments on every
 * access.
 */
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.Providers.EventArgs
{
    public class DesignPointChangedProviderEventArgs : BaseDesignPointChangedProviderEventArgs
    {
        private readonly DesignPointChangedEventArgs designPointChangedEventArgs;

        /// <summary>
        /// Unlike the command-context wrapper, this constructor makes no null check, so callers
        /// must pass the wrapped arguments.
        /// </summary>
        public DesignPointChangedProviderEventArgs(DesignPointChangedEventArgs designPointChangedEventArgs)
        {
            this.designPointChangedEventArgs = designPointChangedEventArgs;
        }

        public override Core.Commands.IFullContext Context
        {
            get { return designPointChangedEventArgs.Context; }
        }

        public override ActionState ActionState
        {
            get { return designPointChangedEventArgs.ActionState; }
        }

        public override Core.DataModel.DataReference PreviousDesignPoint
        {
            get { return designPointChangedEventArgs.PreviousDesignPoint; }
        }
    }
}
