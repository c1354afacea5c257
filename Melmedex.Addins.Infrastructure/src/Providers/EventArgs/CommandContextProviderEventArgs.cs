/*
 * Wraps a schematic command-context event so provider listeners see only its context. Context is
 * read from the wrapped arguments on each access.
 */
using System;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.Providers.EventArgs
{
    public class CommandContextProviderEventArgs : BaseCommandContextProviderEventArgs
    {
        private readonly CommandContextEventArgs commandContextEventArgs;

        public CommandContextProviderEventArgs(CommandContextEventArgs commandContextEventArgs)
        {
            // Rejecting null here means Context never needs its own check on the wrapped
            // arguments.
            if (commandContextEventArgs == null)
            {
                throw new ArgumentNullException("commandContextEventArgs");
            }

            this.commandContextEventArgs = commandContextEventArgs;
        }

        public override Core.Commands.IFullContext Context
        {
            get { return commandContextEventArgs.Context; }
        }
    }
}
