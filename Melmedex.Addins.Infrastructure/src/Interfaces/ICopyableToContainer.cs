using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Can Copy a data object to a target container.
    /// </summary>
    public interface ICopyableToContainer
    {
        /// <summary>
        /// Used to copy a data object to a desired target container.
        /// </summary>
        /// <param name="container">Container to copy the data object to.</param>
        /// <param name="copyArgs"> Additional parameter during copying</param>
        DataReference CopyToContainer(DataObjectContainer container, object copyArgs);
    }
}
