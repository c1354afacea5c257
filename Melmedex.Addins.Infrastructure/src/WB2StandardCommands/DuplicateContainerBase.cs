using System;
using System.Collections.Generic;


using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic;

using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel.DataTypes;

using Melmedex.Addins.Infrastructure.WB2StandardCommands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command that a Workflow Container can use to remote-call an object's copy constructor, retrieving the copied content via the output.
    /// </summary>
    public abstract class DuplicateContainerBase : CommandHelper
    {
        /// <summary>Gets or sets user-visible name for result of copy operation</summary>
        public abstract System.String Name { get; set; }

        /// <summary>Gets or sets container being duplicated.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }

        /// <summary>Gets or sets the container map (orginal->new) from the upstream container's perspective.  The command should copy the values
        /// from the input over to the output, then add its own mappings if it is in an upstream data exchange relationship itself (i.e.
        /// has its own reference implementation for exported data).  This will permit the hierarchy to build the complete graph as it traverses
        /// upstream- as while copying containers in a group is ok within that group, it is broken outside the group.
        /// The last element should be checked for content
        /// to determine if it contains the container being duplicated and its upstream container.</summary>
        public abstract System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap { get; set; }

        /// <summary>Gets or sets the system properties.</summary>
        public abstract Melmedex.ProjectSchematic.SystemPropertyDictionary AllSystemProperties { get; set; }

        /// <summary>Gets or sets the container created.</summary>
        public abstract Melmedex.Core.Commands.Output<DataContainerReference> CreatedContainer { get; set; }

    }
}
