// Host stand-in: the event published when a container starts or stops being shared by another system.
using System;

namespace Melmedex.Core.Events
{
    public class FullSharingForContainerChangedEvent : StandardEvent
    {
        public FullSharingForContainerChangedEvent(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container) : base("FullSharingForContainerChanged", "ProjectSchematic", "ProjectSchematic") { AddData("DataContainer", container); }
    }
}
