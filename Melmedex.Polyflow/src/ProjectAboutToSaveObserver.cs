/*
 * When a "ProjectAboutToSave" event arrives, runs the shared application-busy check with the Save
 * operation over every Polyflow setup and solution data object. The event's data is not used.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;

namespace Melmedex.Polyflow
{
    internal class ProjectAboutToSaveObserver : PolyflowEventObserverHelper, IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            CheckApplicationBusyOnPolyflowDataObjects(PFLApplicationBusyOperationEnums.Save);
        }

        public bool IsMatch(IEvent eventinfo)
        {
            bool returnValue = false;
            switch (eventinfo.Name)
            {
                case "ProjectAboutToSave":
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
