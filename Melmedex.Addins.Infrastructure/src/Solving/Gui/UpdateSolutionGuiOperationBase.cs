using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>
    /// GUI operation that updates the component of the selected container.
    /// </summary>
    public abstract class UpdateSolutionGuiOperationBase : Melmedex.UI.Interfaces.IGuiOperation
    {
        /// <summary>
        /// When implemented in a derived class, gets the container type.
        /// </summary>
        /// <value>The container type.</value>
        protected abstract string ContainerType { get; }

        #region IGuiOperationContainer Members

        /// <summary>
        /// Invokes the operation.
        /// </summary>
        /// <param name="context">The GUI context for the invocation.</param>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            var containerReference = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, ContainerType);
            if (containerReference == null)
            {
                return;
            }

            var componentReferenceCollection = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(
                context.CommandContext, containerReference);  
            
            // Only the first component is updated when a container maps to several.
            if (componentReferenceCollection.Count == 0)
            {
                throw new System.InvalidOperationException("Cannot find component for container.");
            }

            IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor();
            ModifyProgressMonitor(progressMonitor);
            // The progress monitor is built before PreInvokeCallback, so a cancelling callback
            // still leaves a configured monitor unused and returns without calling
            // PostInvokeCallback.
            if (!PreInvokeCallback(context, containerReference))
            {
                return;
            }
            try
            {
                // The timeout of -1 waits with no limit until the update suspends or completes,
                // and resumption is handled within the GUI operation.
                UpdateComponentCommand.InvokeAsync(
                    context.CommandContext,
                    progressMonitor,
                    componentReferenceCollection[0],
                    false,
                    true,
                    UpdateContinuation.PromptAskingForContinuation).WaitForSuspendOrComplete(new ResumeWithinGuiOperation(), -1);
            }
            finally
            {
                // PostInvokeCallback runs even if the update throws, but only when
                // PreInvokeCallback has returned true.
                PostInvokeCallback(context, containerReference);
            }
        }

        /// <summary>
        /// Gets the GUI item call back.
        /// </summary>
        /// <param name="context">The GUI information context.</param>
        public abstract void GuiItemCallBack(Melmedex.UI.GuiInformationContext context);

        #endregion
        /// <summary>
        /// Allows to modify the progress monitor if needed
        /// </summary>
        /// <param name="progressMonitor"></param>
        protected virtual void ModifyProgressMonitor(IProgressMonitor progressMonitor)
        {
            progressMonitor.CanAbort = true;
            progressMonitor.CanInterrupt = true;
        }
        
        /// <summary>
        /// Allows subclassing implementations to call CurrentContext beforehand, if necessary.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectedContainerReference">The container reference.</param>
        /// <returns>Whether to continue the invocation</returns>
        protected virtual bool PreInvokeCallback(Melmedex.UI.GuiOperationContext context, DataContainerReference selectedContainerReference)
        {
            return true;
        }

        /// <summary>
        /// Allows subclassing implementations to call CurrentContext afterwards, if necessary.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectedContainerReference">The container reference.</param>
        protected virtual void PostInvokeCallback(Melmedex.UI.GuiOperationContext context, DataContainerReference selectedContainerReference)
        {
        }
    }
}
