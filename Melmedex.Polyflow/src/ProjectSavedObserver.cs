/*
 * After a "ProjectSaved" event, calls Addin.BackupFiles for every Polyflow solution container in
 * the event's project and then writes a trace line.
 */
using System;
using System.Collections.ObjectModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.Polyflow
{
    class ProjectSavedObserver : IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            IFullContext context = eventinfo.GetData("CommandContext") as IFullContext;
            // Backup inputs files
            ReadOnlyCollection<DataContainerReference> refContainers;
            refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
            foreach (DataContainerReference refContainer in refContainers)
            {
                // The same "*" argument is passed for every container, and setup containers are
                // not passed to BackupFiles here.
                string filenameExtension = "*";
                Addin.BackupFiles(context, refContainer, filenameExtension);
            }
            // The trace is written once, after all containers, even when the project has none.
            Console.WriteLine(" leaving frameworkEvents_ProjectSaved");
        }

        public bool IsMatch(IEvent eventinfo)
        {
            bool returnValue = false;
            switch (eventinfo.Name)
            {
                case "ProjectSaved":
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
