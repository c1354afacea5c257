using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>
    /// GUI operation that interacts with solution task from background running.
    /// <para> Contains common logic for <see cref="AbortSolverTaskGuiOperationBase"/> and <see cref="InterruptSolverTaskGuiOperationBase"/>.</para>
    /// </summary>
    public abstract class StopSolverTaskGuiOperationBase : Melmedex.UI.GuiOperation<Melmedex.UI.GuiOperationArgs>
    {
        /// <summary>
        /// The recommended multi-select base context menu for subclasses to use.
        /// </summary>
        /// <remarks>
        /// Use of this priority for client sub-classings is definitely encouraged.
        /// </remarks>
        public const float RecommendedBaseContextMenuPriority = 50.22f;

        /// <summary>
        /// The default argument name for selected container.
        /// </summary>
        public const string ContainerArgument = "Container";

        /// <summary>
        /// Gets the type of the container that this operation will try to cancel 
        /// </summary>
        /// <value>The type of the container.</value>
        protected abstract ContainerKey ContainerKey { get; }

        /// <summary>
        /// Gets the selected container from the view and invokes the operation on the container
        /// </summary>
        /// <param name="context">The GUI context for the invocation.</param>
        public override void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            var dataObjectContainer = GetDataObjectContainer(context.View, context.CommandContext.Project);
            InvokeOnContainer(dataObjectContainer);
        }

        /// <summary>
        /// Gets the container from the datacontainerreference at the first index of the arguments and invokes the operation on the container.
        /// </summary>
        /// <param name="context">The GUI context for the invocation.</param>
        /// <param name="args">The <see cref="DataContainerReference"/> first object of the arguments.</param>
        public override void Invoke(Melmedex.UI.GuiOperationContext context, Melmedex.UI.GuiOperationArgs args)
        {
            // The cast throws if the argument holds another type. A missing or null argument ends
            // the method and does nothing.
            var dataContainerReference = (DataContainerReference)args[ContainerArgument];
            if (dataContainerReference != null)
            {
                var dataObjectContainer = (DataObjectContainer)context.CommandContext.Project.GetContainerObject(dataContainerReference, ContainerKey);
                InvokeOnContainer(dataObjectContainer);
            }
        }

        /// <summary>
        /// Determines whether or not the operation should be enabled or not.
        /// </summary>
        /// <param name="context"></param>
        public override void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
        {
            var dataObjectContainer = GetDataObjectContainer(context.View, context.QueryContext.Project);
            if (dataObjectContainer == null)
            {
                return;
            }

            var solverTask = SolverTask.GetSolverTaskDataObject(dataObjectContainer);
            if (solverTask == null)
            {
                return;
            }

            // While design points are updating, the item stays hidden and disabled because this
            // returns before either flag is set.
            if (context.QueryContext.Project.Status.IsUpdatingDesignPoints)
            {
                return;
            }
            if (AllowOperation(solverTask))
            {
                // An item can be visible yet disabled: Visible is set whenever a task exists, but
                // Enabled only when the operation is allowed and any resume condition is met.
                if (!solverTask.WasResumed || solverTask.WasResumed && AllowOperationAfterResume)
                {
                    context.Enabled = true;
                }
            }
            // A missing container or a missing task returns early, so the item stays hidden in
            // those cases.
            context.Visible = true;
        }

        /// <summary>
        /// Gets the data object container for the selected container for the view.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="project">The project.</param>
        protected virtual DataObjectContainer GetDataObjectContainer(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            var dataContainerReference = GetDataContainerReference(view, project);
            if (dataContainerReference == null)
            {
                return null;
            }
            // The view and project passed in are used only to find the reference; the container
            // itself is resolved through the ambient query context.
            return (DataObjectContainer)Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(dataContainerReference, ContainerKey);
        }

        /// <summary>
        /// Gets the type of the container that is used to determine whether it should show up in the context menu.
        /// </summary>
        protected abstract string ContainerType { get; }

        /// <summary>
        /// Retrieves the selected <see cref="DataContainerReference"/> based on the container type and whether it is a solution container.
        /// </summary>
        /// <returns><see cref="DataContainerReference"/> </returns>
        protected virtual DataContainerReference GetDataContainerReference(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            return UIHelpers.GetSelectedContainerByEntityType(view, project, ContainerType);
        }

        private void InvokeOnContainer(DataObjectContainer dataObjectContainer)
        {
            if (dataObjectContainer == null)
            {
                return;
            }
            var solverTask = SolverTask.GetSolverTaskDataObject(dataObjectContainer);
            if (solverTask == null)
            {
                // A null container is ignored quietly, but a container with no solver task throws.
                // By then the menu item was enabled, so a missing task means the update has
                // finished.
                throw new InvalidOperationException("The update has already ended");
            }

            // The state is checked again at invocation, because the task may have changed since
            // the menu was built.
            if (AllowOperation(solverTask))
            {
                InvokeOperation(solverTask);
            }
        }

        /// <summary>
        /// Determines if the operation is enabled for the specified solver task.
        /// </summary>
        /// <param name="solverTask"></param>
        /// <returns></returns>
        protected abstract bool AllowOperation(SolverTask solverTask);

        /// <summary>
        /// Determines if the operation should be enabled after the solution task is resumed.
        /// </summary>
        protected virtual bool AllowOperationAfterResume
        {
            get { return true; }
        }

        /// <summary>
        /// Method to be invoked for this operation.
        /// </summary>
        /// <param name="solverTask"></param>
        protected abstract void InvokeOperation(SolverTask solverTask);
    }
}
