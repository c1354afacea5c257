using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.QueryUtilities;
using System;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.WB2StandardQueries
{
    /// <summary>
    /// Query for determining if a Workflow Container can duplicate a container.
    /// </summary>
    public abstract class CanDuplicateContainerBase:QueryHelper
    {
        /// <summary>Gets or sets the ID of the system being stored by the new container, from the viewpoint of the container being stored.
        /// Key = ID of system from sanctioned template, Value = list of properties in order (ID, name, component # within system)
        /// This implementation of the CanDuplicate query doesn't delve deeper into knowing what external types exist within system; if source is the "root",
        /// then it is assumed all types are in play when checking upstream compatibility of the target. If the source is within a namespace or significantly-compressed
        /// shape, it is possible that only a portion of the system's internals will be stored and participate in the
        /// upstream compatibility determination.</summary>
        public abstract System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>> DuplicatingSystemProperties { get; set; }

        /// <summary>Gets or sets the ID of the new system being created in the system graph relative to the container being stored.
        /// Key = ID of the system from the sanctioned templates, Value = list of properties in order (ID, name, component # within system)</summary>
        public abstract System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>> NewSystemProperties { get; set; }

        /// <summary>Gets or sets the answer to the query.</summary>
        public abstract Melmedex.Core.Commands.Output<System.Boolean> CanDuplicate { get; set; }

    }
}
