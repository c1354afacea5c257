namespace Melmedex.Addins.Infrastructure.Events
{
    using global::Melmedex.Core.Commands;
    using global::Melmedex.Core.Events;
    using global::Melmedex.UI;
    using System;

    /// <summary>
    /// This class forwards the user interface events.
    /// </summary>
    public class UIEvents
    {
        /// <summary>
        /// Internal constructor; instances are created inside this assembly only.
        /// </summary>
        internal UIEvents()
        {
            // Subscription only happens in an interactive session with an event manager present.
            // Otherwise the listener stays null and none of these events is ever raised.
            if (UIManager.IsRunningInteractively && UIManager.Instance.EventManager != null)
            {
                this.listener = new UIEventListener(this);
                UIManager.Instance.EventManager.Subscribe(this.listener);
            }
        }

        /// <summary>
        /// Active view has been changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ActiveViewChanged;

        /// <summary>
        /// View has been refreshed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ViewRefreshed;

        /// <summary>
        /// A task in the UI has ended.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> End;

        /// <summary>
        /// A task has been initiated from UI.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> Start;

        /// <summary>
        /// The selection has been changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> SelectionChanged;

        /// <summary>
        /// Context menu has been shown to the user.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ContextMenuShown;

        /// <summary>
        /// Context menu has been closed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ContextMenuClosed;

        /// <summary>
        /// An image failed to load.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ImageLoadFailure;

        /// <summary>
        /// A table has been updated.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableUpdate;

        /// <summary>
        /// A table cell has been changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableCellChange;

        /// <summary>
        /// A table row has been deleted.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableRowDelete;

        /// <summary>
        /// A table column has been deleted.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableColumnDelete;

        /// <summary>
        /// A table sort is no longer a valid sort.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableSortInvalid;

        /// <summary>
        /// A table filter has been changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableFilterChange;

        /// <summary>
        /// A table model label has been changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> TableModelLabelChange;

        /// <summary>
        /// Occurs when the application is about to exit.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ApplicationAboutToExit;

        /// <summary>
        /// Occurs when the View's model-to-screen coordinate map has changed.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ViewCoordinateMapChanged;

        /// <summary>
        /// Fires event.
        /// </summary>
        /// <param name="eventToFire">event to fire.</param>
        /// <param name="eventInfo">event information.</param>
        private void FireEvent(EventHandler<FrameworkEventArgs> eventToFire, IEvent eventInfo)
        {
            // The caller passes the delegate value read at the moment of dispatch, so a null here
            // means nobody is subscribed and no arguments are built.
            if (eventToFire == null)
            {
                return;
            }

            FrameworkEventArgs arguments = new FrameworkEventArgs();
            arguments.EventInformation = eventInfo;
            // "as" leaves Context null when the notification carries no "CommandContext" entry or
            // it is not an IFullContext, so handlers must allow a null Context.
            arguments.Context = eventInfo.GetData("CommandContext") as IFullContext;
            // Handlers run in subscription order and share one arguments instance. An exception
            // from one handler skips the rest and propagates back to the notification sender.
            foreach (EventHandler<FrameworkEventArgs> handler in eventToFire.GetInvocationList())
            {
                handler(this, arguments);
            }
        }

        private UIEventListener listener;

        /// <summary>
        /// Bridges the event manager's observer interface to this class's events, so the observer
        /// contract stays off the public surface.
        /// </summary>
        private sealed class UIEventListener : IEventObserver
        {
            private UIEvents parent;

            internal UIEventListener(UIEvents parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Dispatches one notification by its name to the matching event on the parent.
            /// </summary>
            public void Receive(IEvent eventInfo)
            {
                String eventName = eventInfo.Name;

                // Names must match exactly and case-sensitively, and their spelling is not
                // uniform: some use spaces ("Active View Changed"), others none ("TableUpdate").
                // Unknown names are ignored.
                switch (eventName)
                {
                    case "Active View Changed":
                        // Reading the event from inside the declaring class yields its current
                        // delegate (null when there are no subscribers), which FireEvent checks.
                        parent.FireEvent(parent.ActiveViewChanged, eventInfo);
                        break;
                    case "View Refreshed":
                        parent.FireEvent(parent.ViewRefreshed, eventInfo);
                        break;
                    case "End":
                        parent.FireEvent(parent.End, eventInfo);
                        break;
                    case "Start":
                        parent.FireEvent(parent.Start, eventInfo);
                        break;
                    case "Selection Changed":
                        parent.FireEvent(parent.SelectionChanged, eventInfo);
                        break;
                    case "Context Menu Shown":
                        parent.FireEvent(parent.ContextMenuShown, eventInfo);
                        break;
                    case "Context Menu Closed":
                        parent.FireEvent(parent.ContextMenuClosed, eventInfo);
                        break;
                    case "ImageLoadFailure":
                        parent.FireEvent(parent.ImageLoadFailure, eventInfo);
                        break;
                    case "TableUpdate":
                        parent.FireEvent(parent.TableUpdate, eventInfo);
                        break;
                    // The incoming name "TableCellChanged" differs from the event name
                    // TableCellChange.
                    case "TableCellChanged":
                        parent.FireEvent(parent.TableCellChange, eventInfo);
                        break;
                    case "TableRowDelete":
                        parent.FireEvent(parent.TableRowDelete, eventInfo);
                        break;
                    case "TableColumnDelete":
                        parent.FireEvent(parent.TableColumnDelete, eventInfo);
                        break;
                    case "TableSortInvalid":
                        parent.FireEvent(parent.TableSortInvalid, eventInfo);
                        break;
                    case "TableFilterChange":
                        parent.FireEvent(parent.TableFilterChange, eventInfo);
                        break;
                    case "TableModelLabelChange":
                        parent.FireEvent(parent.TableModelLabelChange, eventInfo);
                        break;
                    case "ApplicationAboutToExit":
                        parent.FireEvent(parent.ApplicationAboutToExit, eventInfo);
                        break;
                    case "View Coordinate Map Changed":
                        parent.FireEvent(parent.ViewCoordinateMapChanged, eventInfo);
                        break;
                }
            }
        }
    }
}
