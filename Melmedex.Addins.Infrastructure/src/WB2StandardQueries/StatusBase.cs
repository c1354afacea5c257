using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.QueryUtilities;

namespace Melmedex.Addins.Infrastructure.WB2StandardQueries
{
    /// <summary>
    /// Query for container status
    /// </summary>
    public abstract class StatusBase:QueryHelper
    {
        /// <summary>Gets or sets the container whose state is being queried</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }

        /// <summary>Gets or sets the description Ids and their corresponding states</summary>
        public abstract Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State { get; set; }

        /// <summary>Gets or sets the description Ids and their corresponding default states set by internal logic</summary>
        public abstract System.Collections.Generic.Dictionary<string, object> DefaultState { get; set; }

    }
}
