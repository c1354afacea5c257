using System.ComponentModel;


using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
    /// <summary>
    /// Command for deleting container.
    /// </summary>
    public abstract class DeleteContainerBase : CommandHelper
    {
        /// <summary>Gets or sets the container commanded to delete itself.</summary>
        public abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }
    }
}
