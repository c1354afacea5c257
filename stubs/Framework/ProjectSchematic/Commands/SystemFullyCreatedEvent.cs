// Host stand-in: the event published once a system and all its components exist.
using System;

namespace Melmedex.ProjectSchematic.Commands
{
    public class SystemFullyCreatedEvent : Melmedex.Core.Events.StandardEvent
    {
        public SystemFullyCreatedEvent(Melmedex.Core.DataModel.DataReference system) : base("SystemFullyCreated", "ProjectSchematic", "ProjectSchematic") { AddData("System", system); }
    }
}
