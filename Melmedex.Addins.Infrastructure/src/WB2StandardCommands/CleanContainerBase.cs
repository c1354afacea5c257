using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command for cleaning container.
    /// </summary>
    public abstract class CleanContainerBase:CommandHelper
    {
        /// <summary>Gets or sets the container commanded to clean itself up.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }
    }
}
