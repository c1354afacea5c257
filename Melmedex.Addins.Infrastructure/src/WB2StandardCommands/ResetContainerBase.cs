using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command for resetting container.
    /// </summary>
    public abstract class ResetContainerBase : CommandHelper
    {
        /// <summary>Gets or sets the container commanded to reset itself.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }
    }
}
