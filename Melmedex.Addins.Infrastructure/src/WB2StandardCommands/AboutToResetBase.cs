using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command for saying container is about to reset.
    /// </summary>
    public abstract class AboutToResetBase:CommandHelper
    {
        /// <summary>Gets or sets the container that is about to reset.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }
    }
}
