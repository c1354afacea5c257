using Melmedex.Addins.Infrastructure.Backup;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    /// <summary>
    /// The Base CommandHelper for adding Backup functionality to all Parameterization CommandHelpers from this Base Class
    /// CommandHelper for Parameterization
    /// </summary>
    public abstract class CommandHelper : BackupHelperBase, ICommand
    {
        /// <summary>
        /// Executes the given command.
        /// </summary>
        /// <param name="context">The current command context.</param>
        public abstract void ExecuteCommand(IFullContext context);

        /// <summary>
        /// Validate Arguments before calling BackUp and Execute command
        /// </summary>
        /// <param name="context">The command context containing the arguments.</param>
        public abstract void ValidateArguments(IFullContext context);


        /// <summary>
        /// Execute command
        /// </summary>
        /// <param name="context">The project.</param>
        public void Execute(IFullContext context)
        {
            // The order matters: nothing is backed up until the arguments pass, and the command
            // does not run unless the backup finished without throwing.
            try
            {
                this.ValidateArguments(context);
                this.Backup(context);
                this.ExecuteCommand(context);
            }
            catch (AddinUserException addinUserException)
            {
                // Addin user errors are rethrown as user-readable failures shown as warnings,
                // keeping the message and inner exception; any other exception passes through
                // unchanged.
                var userException = new UserReadableFailureException(addinUserException.Message, addinUserException.InnerException).OverrideVisibility(Core.Messaging.MessageType.Warning);
                // The data container link is attached only when the addin error carries one.
                if (addinUserException.AssociatedContainer != null)
                {
                    userException.SetDataContainerReference(addinUserException.AssociatedContainer);
                }
                throw userException;
            }
        }

        /// <summary>
        /// Validate container
        /// <param name="context">The command context containing the arguments.</param>
        /// <param name="container">Container.</param>
        /// <param name="expectedContainerType">Expected container type.</param>
        /// </summary>
        protected void ValidateContainer(IFullContext context, DataContainerReference container, string expectedContainerType)
        {
            // A null container throws ArgumentException; a container of the wrong type throws
            // InvalidOperationException.
            if (container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            if (!context.Project.GetContainerType(container).Equals(expectedContainerType))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
