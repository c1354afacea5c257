// Host stand-in: the event published when project files change.
using System;

namespace Melmedex.Core.FileManagement
{
    public class FileEvent : Melmedex.Core.Events.StandardEvent
    {
        public FileEvent(string name, Melmedex.Core.DataModel.DataReference[] affectedFiles) : base(name, "Files", "FileManager") { AddData("AffectedFiles", affectedFiles); }
    }
}
