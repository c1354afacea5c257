using Melmedex.Core.Commands;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command for notifying a container that its sources changed.
    /// </summary>
    public abstract class SourcesChangedBase : CommandHelper
    {
        /// <summary>Gets or sets the container whose sources changed.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }

        /// <summary>Gets or sets the a SourceContainerCollection listing the containers on which the container relies and the types each
        /// container exports.  This is empty until you implement and register a SourcesChanged method, or if
        /// the container type doesn't participate in data exchange
        /// Provide implementation of SourcesChanged in the container base class with InterfaceAttribute.
        /// </summary>
        public abstract Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers { get; set; }
    }
}
