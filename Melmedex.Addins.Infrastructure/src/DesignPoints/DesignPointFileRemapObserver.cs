using System;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>
    /// Used internally to handle the event on design point change from the API and remap the design point spec properties for the
    /// project as applicable.
    /// </summary>
    public class DesignPointFileRemapObserver : IEventObserver
    {
        private readonly string addinName;
        private readonly ContainerKey containerKey;
        /// <summary>
        /// Subscribe on constructor.
        /// </summary>
        /// <param name="addinName">The addin name on which to observe.</param>
        /// <param name="containerKey">The container key on which to observe.</param>
        public DesignPointFileRemapObserver(string addinName, ContainerKey containerKey)
        {
            this.addinName = addinName;
            this.containerKey = containerKey;
            // Subscription happens in the constructor. Each instance stays subscribed until
            // Unsubscribe is called, so creating two instances maps the data twice.
            EventManager.FrameworkInstance.Subscribe(this, new DesignPointFileRemapFilter() );
        }

        /// <summary>
        /// Unsubscribe from the event manager singleton when we're done.
        /// </summary>
        public void Unsubscribe ()
        {
            // The event manager singleton may already be gone during shutdown, so a null check
            // guards the call.
            if (EventManager.FrameworkInstance != null)
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Receive an event and run design point mapping on all data objects of the addin's containers.
        /// </summary>
        /// <param name="eventInformation">The event.</param>
        public void Receive(IEvent eventInformation)
        {
            // The cast fails if the CommandContext data is present but is not an IFullContext. The
            // null check that follows only handles data that is missing.
            IFullContext context = (IFullContext) eventInformation.GetData("CommandContext");
            if (context == null)
            {
                throw new InvalidOperationException("Cannot handle DesignPointChanged event without IFullContext.");
            }

            ReadOnlyCollection<DataReference> filesToRemap = null;

            // DesignPointChanged maps to the work directory. The partial-update delete maps to the
            // base design point directory instead.
            string designPointDir = context.Project.FileManager.DesignPointWorkDirectoryName;

            if (eventInformation.Name == "AboutToDeleteDesignPointFilesFromPartialUpdate")
            {
                designPointDir = context.Project.FileManager.BaseDesignPointDirectoryName;
                // If AffectedFiles is missing or has another type, filesToRemap stays null and
                // every reference is remapped.
                filesToRemap = eventInformation.GetData("AffectedFiles") as ReadOnlyCollection<DataReference>;
            }

            foreach (DataContainerReference containerReference in context.Project.GetContainersByAddin (addinName))
            {
                DataObjectContainer container = null;
                container = (DataObjectContainer) context.Project.GetContainerObject (containerReference, containerKey);

                // A container that cannot be resolved for this key is skipped without error.
                if (container != null)
                {
                    foreach (DataObject entry in container.GetAllDataObjects())
                    {
                        DesignPointFileAttribute.DesignPointMapObject (context, entry, designPointDir, filesToRemap);
                    }
                }
            }
        }
    }
}
