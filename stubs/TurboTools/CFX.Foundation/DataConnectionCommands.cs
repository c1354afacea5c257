// Stand-in for the outside CFX Foundation library: the data-connection methods of a transfer object, which a
// downstream cell invokes on it by name (AcquireDataConnection, RetrieveData, ReleaseDataConnection).
using System;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>Opens a connection of a downstream cell to the transfer object; gives back its key.</summary>
    public class AcquireTransferDataConnectionCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter(IsOptional = true)] public string DataType;
        [Parameter(IsReturnValue = true)] public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            var key = Guid.NewGuid();
            context.Project.Bind<TransferDataObject>(Entity).DataConnections[key] = DataType;
            ConnectionKey.Set(key);
        }
    }

    /// <summary>The data (a reference) the transfer object gives the connection.</summary>
    public class RetrieveTransferDataCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public Guid ConnectionKey;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Data;

        public void Execute(IFullContext context)
        {
            var transfer = context.Project.Bind<TransferDataObject>(Entity);
            if (!transfer.DataConnections.ContainsKey(ConnectionKey)) throw new ArgumentException(Entity + " has no data connection " + ConnectionKey + ".");
            Data.Set(transfer.RetrieveData(context, ConnectionKey));
        }
    }

    /// <summary>Closes a connection; the transfer object lets go of its data when none is left.</summary>
    public class ReleaseTransferDataConnectionCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public Guid ConnectionKey;

        public void Execute(IFullContext context)
        {
            var transfer = context.Project.Bind<TransferDataObject>(Entity);
            if (transfer.DataConnections.Remove(ConnectionKey) && transfer.DataConnections.Count == 0) transfer.ReleaseData();
        }
    }
}
