/*
 * When a "ProjectReplaceRequested" event arrives, runs the shared application-busy check with the
 * Replace operation over all Polyflow setup and solution data objects. Only that exact event name
 * matches, and the event's data is not used.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;

namespace Melmedex.Polyflow
{
    internal class ProjectReplaceRequestedObserver : PolyflowEventObserverHelper,IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            CheckApplicationBusyOnPolyflowDataObjects(PFLApplicationBusyOperationEnums.Replace);
        }

        public bool IsMatch(IEvent eventinfo)
        {
            bool returnValue = false;
            switch (eventinfo.Name)
            {
                case "ProjectReplaceRequested":
                    returnValue = true;
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }
    }
}
