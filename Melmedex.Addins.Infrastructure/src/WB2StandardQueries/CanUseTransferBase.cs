using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.Addins.Infrastructure.QueryUtilities;
using System;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.WB2StandardQueries
{
    /// <summary>
    /// Query for determining if a Workflow Transfer is applicable and returning the resulting data types.
    /// </summary>
    public abstract class CanUseTransferBase : QueryHelper
    {
        /// <summary>Gets or sets the component template for which the transfer object is to transfer to target.</summary>
        public abstract Melmedex.Core.DataModel.DataReference SourceComponentTemplate { get; set; }

        /// <summary>Gets or sets a component template which may require transfers in order to function with sources.</summary>
        public abstract Melmedex.Core.DataModel.DataReference TargetComponentTemplate { get; set; }

        /// <summary>Gets or sets transfer name.</summary>
        public abstract System.String TransferName { get; set; }

        /// <summary>Gets or sets the source system properties.</summary>
        public abstract Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties { get; set; }

        /// <summary>Gets or sets the target system properties.</summary>
        public abstract Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties { get; set; }

        /// <summary>Gets or sets the data types to be transferred.</summary>
        public abstract System.Collections.Generic.IEnumerable<System.String> TransferDataTypes { get; set; }

        /// <summary>Gets or sets the data types this transfer produces.</summary>
        public abstract Melmedex.Core.Commands.Output<List<System.String>> CanUseDataTypes { get; set; }
    }
}
