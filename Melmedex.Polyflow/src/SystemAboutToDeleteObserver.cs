/*
 * Before Polyflow systems are deleted, asks their data objects to check the busy state for the
 * Delete operation. Receive reads the containers being deleted and the command context from the
 * event, and keeps only those whose system reference name contains "PFL". It then calls
 * CheckIfInApplicationBusyState on every data object the Utilities getters return for each kept
 * container. The shared helper scans the whole project, but only the containers named in the event
 * are checked here.
 */
using System;
using System.Collections.ObjectModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Events;

namespace Melmedex.Polyflow
{
    internal class SystemAboutToDeleteObserver : PolyflowEventObserverHelper, IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            // When the event carries no container collection, nothing is checked.
            var references = eventinfo.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;
            CommandContext context = eventinfo.GetData("CommandContext") as CommandContext;

            var op = PFLApplicationBusyOperationEnums.Delete;

            if (references != null)
            {
                foreach (DataContainerReference container in references)
                {
                    DataReference dataRef = Utilities.GetSystemReferenceFromContainerReference(context, container);
                    // String.Contains is ordinal and case-sensitive: "PFL-1" matches and "pfl-1"
                    // does not, and any name containing "PFL" anywhere matches. A null system
                    // reference skips the container.
                    if ((dataRef != null) && (dataRef.Name.Contains("PFL")))
                    {
                        // PolyflowSetUp container
                        PolyflowSetup setupObject = (PolyflowSetup) Utilities.GetPolyflowDatObject(container, context);
                        // This lookup and the five below it are tried on every matching container,
                        // whatever its type, and each one that returns null is skipped.
                        if (setupObject != null)
                        {
                            setupObject.CheckIfInApplicationBusyState(op);
                        }

                        PolymatSetup polymatObject = (PolymatSetup)Utilities.GetPolymatSetupObject(container, context);
                        if (polymatObject != null)
                        {
                            polymatObject.CheckIfInApplicationBusyState(op);
                        }

                        // Polydata
                        PolydataRc polydataObject = (PolydataRc)Utilities.GetPolydataRcObject(container, context);
                        if (polydataObject != null)
                        {
                            polydataObject.CheckIfInApplicationBusyState(op);
                        }

                        // Polyfuse
                        PolyfuseSetup polyfuseObject = (PolyfuseSetup)Utilities.GetPolyfuseSetupObject(container, context);
                        if (polyfuseObject != null)
                        {
                            polyfuseObject.CheckIfInApplicationBusyState(op);
                        }

                        // PolyflowRc
                        PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(container, context);
                        if (polyflowRcObject != null)
                        {
                            polyflowRcObject.CheckIfInApplicationBusyState(op);
                        }

                        // PolyflowSolution
                        PolyflowSolution solutionObject = (PolyflowSolution)Utilities.GetPolyflowResObject(container, context);
                        if (solutionObject != null)
                        {
                            solutionObject.CheckIfInApplicationBusyState(op);
                        }

                    }
               }
           }
        }

        public bool IsMatch(IEvent eventinfo)
        {
            // Equals compares ordinally and case-sensitively, so only "SystemAboutToDelete"
            // matches.
            if (eventinfo.Name.Equals("SystemAboutToDelete")) return true;

            return false;
        }
    }
}
