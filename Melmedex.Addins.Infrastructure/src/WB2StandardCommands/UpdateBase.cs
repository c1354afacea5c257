using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command that a Workflow Container can use to remote-call an object's update method, and retrieve the results
    /// via the output.
    /// </summary>
    public abstract class UpdateBase:CommandHelper
    {
        /// <summary>Gets or sets the container being updated.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }
    }
}
