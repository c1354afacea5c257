using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents an object that provides files for transfer.
    /// </summary>
    public interface ITransferable
    {
        /// <summary>
        /// Gets the files to be transferred.
        /// </summary>
        Set<DataReference> GetTransferFiles();
    }
}
