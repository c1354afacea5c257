// Host stand-in: the event published when a container starts or stops being shared by another system.
using System;

namespace Melmedex.ProjectSchematic
{
    public class FullSharingForContainerChangedEvent : Melmedex.Core.Events.StandardEvent
    {
        public FullSharingForContainerChangedEvent(string source, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container) : base("FullSharingForContainerChanged", "ProjectSchematic", source) { AddData("DataContainer", container); }
    }
}
