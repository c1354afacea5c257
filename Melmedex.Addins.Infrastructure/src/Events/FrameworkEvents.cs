/*
 * Turns events from the core framework event manager into .NET events that add-in code can
 * subscribe to. The FrameworkEvents singleton is created on the first read of Instance, and its
 * constructor subscribes a nested FrameworkEventListener to EventManager.FrameworkInstance, so
 * nothing is delivered before that first read. Each incoming IEvent reaches Receive, which matches
 * the event's Name against fixed strings and passes the matching public event to FireEvent.
 * FireEvent wraps the IEvent and its "CommandContext" data in one FrameworkEventArgs and calls
 * every subscribed handler in turn. Event names with no matching case are dropped without any
 * effect.
 */
namespace Melmedex.Addins.Infrastructure.Events
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Events;

    /// <summary>
    /// Event args for Framework Events
    /// </summary>
    public class FrameworkEventArgs : EventArgs
    {
        /// <summary>
        /// Filled in by FireEvent with the IEvent received from the core event manager. The setter
        /// is internal, so handlers in other assemblies can read the value but cannot replace it.
        /// </summary>
        private IEvent eventInformation;
        /// <summary>
        /// Taken from the event's "CommandContext" data item with an "as" cast. It is null whenever
        /// that item is not an IFullContext.
        /// </summary>
        private IFullContext context;

        /// <summary>
        /// Constructor for FrameworkEventArgs
        /// </summary>
        public FrameworkEventArgs()
        {
        }

        /// <summary>
        /// Gets IEvent
        /// </summary>
        public IEvent EventInformation
        {
            get
            {
                return this.eventInformation;
            }

            internal set
            {
                this.eventInformation = value;
            }
        }

        /// <summary>
        /// Gets IFullContext
        /// </summary>
        public IFullContext Context
        {
            get
            {
                return this.context;
            }

            internal set
            {
                this.context = value;
            }
        }
    }

    /// <summary>
    /// Class for Framework events
    /// </summary>
    public sealed class FrameworkEvents
    {
        /// <summary>
        /// Instance variable of FrameworkEvents
        /// </summary>
        private static FrameworkEvents instance;

        /// <summary>
        /// Holds a back reference to this instance so that Receive can reach the public event
        /// fields.
        /// </summary>
        private FrameworkEventListener listener;

        /// <summary>
        /// Created once per singleton and handed out unchanged by the UIEvents property.
        /// </summary>
        private UIEvents uiEventHandler;

        /// <summary>
        /// The constructor is private, so the Instance getter is the only place that creates the
        /// object. Creating it also subscribes to the core event manager.
        /// </summary>
        private FrameworkEvents()
        {
            // The listener is built before the Subscribe call so it already points at this
            // instance when the first event arrives.
            listener = new FrameworkEventListener(this);

            // From here on, the core event manager delivers events to
            // FrameworkEventListener.Receive. Add-in code that never reads Instance never causes
            // this subscription.
            Melmedex.Core.Events.EventManager.FrameworkInstance.Subscribe(listener);

            // Created after the subscription. An event that arrives before this line runs finds
            // uiEventHandler still null.
            uiEventHandler = new UIEvents();
        }

        #region Event Framework Events

        /// <summary>
        /// These are field-like events, so inside this class each name is a delegate field. The
        /// field is null while no handler is attached, and FireEvent treats that as nothing to
        /// raise.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> AboutToDeleteDesignPointFilesFromPartialUpdate;

        public event EventHandler<FrameworkEventArgs> AboutToReplaceSystem;

        public event EventHandler<FrameworkEventArgs> AboutToUpdateDPs;

        public event EventHandler<FrameworkEventArgs> AboutToUpdateProject;

        public event EventHandler<FrameworkEventArgs> AddinInfo;

        public event EventHandler<FrameworkEventArgs> AllEntitiesDeleted;

        public event EventHandler<FrameworkEventArgs> AllUpdatesCompleted;

        /// <summary>
        /// Raised for the core event named "bad template", which contains a space, unlike the other
        /// event names.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> BadTemplate;

        public event EventHandler<FrameworkEventArgs> ContainerDeleted;

        public event EventHandler<FrameworkEventArgs> ContainerModified;

        public event EventHandler<FrameworkEventArgs> ContainerOutputsGenerated;

        public event EventHandler<FrameworkEventArgs> ContainerReverted;

        public event EventHandler<FrameworkEventArgs> ContainerUpdated;

        public event EventHandler<FrameworkEventArgs> EntitiesCreated;

        public event EventHandler<FrameworkEventArgs> EntitiesDeleted;

        public event EventHandler<FrameworkEventArgs> EntityModified;

        public event EventHandler<FrameworkEventArgs> EntityRenamed;

        public event EventHandler<FrameworkEventArgs> ExceptionTypeString;

        public event EventHandler<FrameworkEventArgs> FileAssociatedWithContainer;

        public event EventHandler<FrameworkEventArgs> FileDisassociatedWithContainer;

        public event EventHandler<FrameworkEventArgs> FilesCopied;

        public event EventHandler<FrameworkEventArgs> FilesDeleted;

        public event EventHandler<FrameworkEventArgs> ExternalFilesConvertedToInternal;

        public event EventHandler<FrameworkEventArgs> FilesMoved;

        public event EventHandler<FrameworkEventArgs> FilesRegistered;

        public event EventHandler<FrameworkEventArgs> FilesRelinked;

        public event EventHandler<FrameworkEventArgs> FilesRenamed;

        public event EventHandler<FrameworkEventArgs> FilesRepaired;

        public event EventHandler<FrameworkEventArgs> FilesSaved;

        public event EventHandler<FrameworkEventArgs> FilesUnregistered;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToRecover;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToReplace;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToRevert;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToSave;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToArchive;

        public event EventHandler<FrameworkEventArgs> ProjectAboutToUnarchive;

        public event EventHandler<FrameworkEventArgs> ProjectRecovered;

        public event EventHandler<FrameworkEventArgs> ProjectReplaced;

        public event EventHandler<FrameworkEventArgs> ProjectReverted;

        public event EventHandler<FrameworkEventArgs> ProjectSaved;

        public event EventHandler<FrameworkEventArgs> ProjectArchived;

        public event EventHandler<FrameworkEventArgs> ProjectSaveError;

        public event EventHandler<FrameworkEventArgs> ProjectSaveWarning;

        public event EventHandler<FrameworkEventArgs> ProjectUnarchived;

        public event EventHandler<FrameworkEventArgs> DesignPointAboutToChange;

        public event EventHandler<FrameworkEventArgs> DesignPointChanged;

        /// <summary>
        /// Raised for the core event named "AssociationAdded". The Parameter prefix exists only on
        /// the public event name. ParameterAssociationRemoved maps to "AssociationRemoved" in the
        /// same way.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ParameterAssociationAdded;

        public event EventHandler<FrameworkEventArgs> ParameterAssociationRemoved;

        public event EventHandler<FrameworkEventArgs> RequestACLERelease;

        public event EventHandler<FrameworkEventArgs> SessionExiting;

        public event EventHandler<FrameworkEventArgs> SystemFullyCreated;

        public event EventHandler<FrameworkEventArgs> SystemAboutToDelete;

        public event EventHandler<FrameworkEventArgs> UnitSystemListChanged;

        public event EventHandler<FrameworkEventArgs> ProjectUnitSystemChanged;
        #endregion

        /// <summary>
        /// Instance variable of FrameworkEvents
        /// </summary>
        public static FrameworkEvents Instance
        {
            get
            {
                // The singleton is created lazily: the first read constructs it and subscribes the
                // listener, and later reads return the same object.
                if (instance == null)
                {
                    instance = new FrameworkEvents();
                }

                return instance;
            }
        }

        #region public properties

        /// <summary>
        /// IUIEvents object
        /// </summary>
        public UIEvents UIEvents
        {
            get
            {
                // Returns the object created in the constructor. It is never replaced afterwards.
                return uiEventHandler;
            }
        }
        #endregion

        /// <summary>
        /// Raises one public event for one incoming IEvent. The caller passes the event's delegate
        /// value as it stands at that moment, so handlers attached or removed while dispatch is
        /// running do not change this dispatch.
        /// </summary>
        private void FireEvent(EventHandler<FrameworkEventArgs> eventToFire, IEvent eventInfo)
        {
            // A null delegate means no subscribers. Returning here skips building the args, and it
            // also means the "CommandContext" lookup is never made.
            if (eventToFire == null)
            {
                return;
            }

            // A single args object is shared by every handler in the invocation list. All handlers
            // therefore see the same EventInformation and Context.
            FrameworkEventArgs frameworkEventArgs = new FrameworkEventArgs();
            frameworkEventArgs.EventInformation = eventInfo;

            // If the data item is missing or has another type, the cast yields null. Handlers must
            // check Context before using it.
            frameworkEventArgs.Context = eventInfo.GetData("CommandContext") as IFullContext;

            // Handlers are called in the order they were attached. An exception from one handler
            // leaves this loop, and the handlers after it are not called for this event.
            foreach (EventHandler<FrameworkEventArgs> handler in eventToFire.GetInvocationList())
            {
                // The singleton is passed as sender, so handlers can tell framework events apart
                // from other sources by the sender.
                handler(this, frameworkEventArgs);
            }
        }

        /// <summary>
        /// The observer actually registered with the core event manager. It is nested and private,
        /// so outside code cannot call Receive directly.
        /// </summary>
        private sealed class FrameworkEventListener : IEventObserver
        {
            /// <summary>
            /// Set once in the constructor and never changed. It points to the FrameworkEvents that
            /// created this listener.
            /// </summary>
            private FrameworkEvents parent;
            internal FrameworkEventListener(FrameworkEvents parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Entry point for every event the core manager sends to this observer. It runs on
            /// whatever thread the manager delivers on, and handlers run synchronously inside this
            /// call.
            /// </summary>
            public void Receive(IEvent eventInfo)
            {
                // The switch uses ordinal, case-sensitive string matching, so "projectsaved" would
                // not match "ProjectSaved". A name with no case is ignored.
                switch (eventInfo.Name)
                {
                    case "AboutToDeleteDesignPointFilesFromPartialUpdate":
                        parent.FireEvent(parent.AboutToDeleteDesignPointFilesFromPartialUpdate, eventInfo);
                        break;
                    case "AboutToUpdateDPs":
                        parent.FireEvent(parent.AboutToUpdateDPs, eventInfo);
                        break;
                    case "AboutToUpdateProject":
                        parent.FireEvent(parent.AboutToUpdateProject, eventInfo);
                        break;
                    case "AddinInfo":
                        parent.FireEvent(parent.AddinInfo, eventInfo);
                        break;
                    case "AllEntitiesDeleted":
                        parent.FireEvent(parent.AllEntitiesDeleted, eventInfo);
                        break;
                    case "AllUpdatesCompleted":
                        parent.FireEvent(parent.AllUpdatesCompleted, eventInfo);
                        break;
                    // This name is lower-case and contains a space, unlike the other names. It
                    // must match the core event's name exactly, or BadTemplate is never raised.
                    case "bad template":
                        parent.FireEvent(parent.BadTemplate, eventInfo);
                        break;
                    case "ContainerDeleted":
                        parent.FireEvent(parent.ContainerDeleted, eventInfo);
                        break;
                    case "ContainerModified":
                        parent.FireEvent(parent.ContainerModified, eventInfo);
                        break;
                    case "ContainerOutputsGenerated":
                        parent.FireEvent(parent.ContainerOutputsGenerated, eventInfo);
                        break;
                    case "ContainerReverted":
                        parent.FireEvent(parent.ContainerReverted, eventInfo);
                        break;
                    case "ContainerUpdated":
                        parent.FireEvent(parent.ContainerUpdated, eventInfo);
                        break;
                    case "EntitiesCreated":
                        parent.FireEvent(parent.EntitiesCreated, eventInfo);
                        break;
                    case "EntitiesDeleted":
                        parent.FireEvent(parent.EntitiesDeleted, eventInfo);
                        break;
                    case "EntityModified":
                        parent.FireEvent(parent.EntityModified, eventInfo);
                        break;
                    case "EntityRenamed":
                        parent.FireEvent(parent.EntityRenamed, eventInfo);
                        break;
                    case "ExceptionTypeString":
                        parent.FireEvent(parent.ExceptionTypeString, eventInfo);
                        break;
                    case "FileAssociatedWithContainer":
                        parent.FireEvent(parent.FileAssociatedWithContainer, eventInfo);
                        break;
                    case "FileDisassociatedWithContainer":
                        parent.FireEvent(parent.FileDisassociatedWithContainer, eventInfo);
                        break;
                    case "FilesCopied":
                        parent.FireEvent(parent.FilesCopied, eventInfo);
                        break;
                    case "FilesDeleted":
                        parent.FireEvent(parent.FilesDeleted, eventInfo);
                        break;
                    case "ExternalFilesConvertedToInternal":
                        parent.FireEvent(parent.ExternalFilesConvertedToInternal, eventInfo);
                        break;
                    case "FilesMoved":
                        parent.FireEvent(parent.FilesMoved, eventInfo);
                        break;
                    case "FilesRegistered":
                        parent.FireEvent(parent.FilesRegistered, eventInfo);
                        break;
                    case "FilesRelinked":
                        parent.FireEvent(parent.FilesRelinked, eventInfo);
                        break;
                    case "FilesRenamed":
                        parent.FireEvent(parent.FilesRenamed, eventInfo);
                        break;
                    case "FilesRepaired":
                        parent.FireEvent(parent.FilesRepaired, eventInfo);
                        break;
                    case "FilesSaved":
                        parent.FireEvent(parent.FilesSaved, eventInfo);
                        break;
                    case "FilesUnregistered":
                        parent.FireEvent(parent.FilesUnregistered, eventInfo);
                        break;
                    case "ProjectAboutToRecover":
                        parent.FireEvent(parent.ProjectAboutToRecover, eventInfo);
                        break;
                    case "ProjectAboutToReplace":
                        parent.FireEvent(parent.ProjectAboutToReplace, eventInfo);
                        break;
                    case "ProjectAboutToRevert":
                        parent.FireEvent(parent.ProjectAboutToRevert, eventInfo);
                        break;
                    case "ProjectAboutToSave":
                        parent.FireEvent(parent.ProjectAboutToSave, eventInfo);
                        break;
                    case "ProjectAboutToArchive":
                        parent.FireEvent(parent.ProjectAboutToArchive, eventInfo);
                        break;
                    case "ProjectAboutToUnarchive":
                        parent.FireEvent(parent.ProjectAboutToUnarchive, eventInfo);
                        break;
                    case "ProjectRecovered":
                        parent.FireEvent(parent.ProjectRecovered, eventInfo);
                        break;
                    case "ProjectReplaced":
                        parent.FireEvent(parent.ProjectReplaced, eventInfo);
                        break;
                    case "ProjectReverted":
                        parent.FireEvent(parent.ProjectReverted, eventInfo);
                        break;
                    case "ProjectSaved":
                        parent.FireEvent(parent.ProjectSaved, eventInfo);
                        break;
                    case "ProjectArchived":
                        parent.FireEvent(parent.ProjectArchived, eventInfo);
                        break;
                    case "ProjectSaveError":
                        parent.FireEvent(parent.ProjectSaveError, eventInfo);
                        break;
                    case "ProjectSaveWarning":
                        parent.FireEvent(parent.ProjectSaveWarning, eventInfo);
                        break;
                    case "ProjectUnarchived":
                        parent.FireEvent(parent.ProjectUnarchived, eventInfo);
                        break;
                    case "RequestACLERelease":
                        parent.FireEvent(parent.RequestACLERelease, eventInfo);
                        break;
                    case "SessionExiting":
                        parent.FireEvent(parent.SessionExiting, eventInfo);
                        break;
                    case "SystemFullyCreated":
                        parent.FireEvent(parent.SystemFullyCreated, eventInfo);
                        break;
                    case "SystemAboutToDelete":
                        parent.FireEvent(parent.SystemAboutToDelete, eventInfo);
                        break;
                    // AboutToReplaceSystem appears near the end of the switch even though it is
                    // declared near the top. The order of cases has no effect on matching.
                    case "AboutToReplaceSystem":
                        parent.FireEvent(parent.AboutToReplaceSystem, eventInfo);
                        break;
                    // The core names "AssociationAdded" and "AssociationRemoved" are routed to the
                    // events prefixed with Parameter. Renaming either string would silently stop
                    // those events.
                    case "AssociationAdded":
                        parent.FireEvent(parent.ParameterAssociationAdded, eventInfo);
                        break;
                    case "AssociationRemoved":
                        parent.FireEvent(parent.ParameterAssociationRemoved, eventInfo);
                        break;
                    case "DesignPointAboutToChange":
                        parent.FireEvent(parent.DesignPointAboutToChange, eventInfo);
                        break;
                    case "DesignPointChanged":
                        parent.FireEvent(parent.DesignPointChanged, eventInfo);
                        break;
                    case "UnitSystemListChanged":
                        parent.FireEvent(parent.UnitSystemListChanged, eventInfo);
                        break;
                    // Last mapped name. A new public event needs both a declaration above and a
                    // matching case here, or it is never raised.
                    case "ProjectUnitSystemChanged":
                        parent.FireEvent(parent.ProjectUnitSystemChanged, eventInfo);
                        break;
                }
            }
        }
    }
}
