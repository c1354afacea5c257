using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents an object that hands out data over connections.
    /// </summary>
    public interface ITransferData
    {
        /// <summary>
        /// Acquires a data connection.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="args">Describes the requested data.</param>
        /// <returns>The key of the acquired connection.</returns>
        Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args);

        /// <summary>
        /// Retrieves the data for a connection.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="connectionKey">The key of the connection.</param>
        /// <returns>The data reference for the connection.</returns>
        DataReference RetrieveData(IFullContext context, Guid connectionKey);

        /// <summary>
        /// Releases a data connection.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="connectionKey">The key of the connection.</param>
        void ReleaseDataConnection(IFullContext context, Guid connectionKey);
    }
}
