using System;
using System.Collections.ObjectModel;

using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Listens on the "Project" topic for the partial-update event sent before design point files
    /// are deleted, and points the affected Polyflow file references back to the base design point
    /// directory.
    /// </summary>
    class AboutToDeleteDesignPointFilesFromPartialUpdate : StandardTopicFilter, IEventObserver
    {
        public AboutToDeleteDesignPointFilesFromPartialUpdate() : base("Project")
        {
        }

        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Name != "AboutToDeleteDesignPointFilesFromPartialUpdate")
                return;

            Console.WriteLine("Received Project event : name " + eventInfo.Name);
            IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
            // Without AffectedFiles every reference is remapped.
            ReadOnlyCollection<DataReference> filesToRemap = eventInfo.GetData("AffectedFiles") as ReadOnlyCollection<DataReference>;
            Utilities.RemapFilesReferences(context, filesToRemap, context.Project.FileManager.BaseDesignPointDirectoryName);
        }
    }
}
