using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;

using Melmedex.Addins.Infrastructure.QueryUtilities;

namespace Melmedex.Addins.Infrastructure.WB2StandardQueries
{
    /// <summary>
    /// Query for component properties
    /// </summary>
    public abstract class ComponentPropertyBase : QueryHelper
    {
        /// <summary>Gets or sets the reference to the container whose data entities are queried.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }

        /// <summary>Gets or sets the set of property data entities in the container identified by data entity above.</summary>
        public abstract Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities { get; set; }

    }
}
