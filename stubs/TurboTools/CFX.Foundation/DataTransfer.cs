// Stand-in for the outside CFX Foundation library: a data link carries an upstream cell's data to
// a downstream one when the downstream cell asks for it.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    public abstract class DataLink : DataObject
    {
        protected DataLink() { }
        protected DataLink(DataObjectContainer container) : base(container) { }
        protected DataLink(string name, DataObjectContainer container) : base(name, container) { }
        /// <summary>A link to the transfer object entity, for data of that type.</summary>
        protected DataLink(string name, DataObjectContainer container, DataReference entity, string dataType) : base(name, container) { Entity = entity; DataType = dataType; }

        public DataReference Entity { get; set; }
        public string DataType { get; set; }
        public System.Guid ConnectionKey { get; set; }

        /// <summary>Registers this link's connection on the upstream transfer object.</summary>
        public virtual void AcquireDataConnection(IFullContext context)
        {
            var provider = context.Project.Bind(Entity) as Data.TransferDataObject;
            if (provider == null) throw new System.ApplicationException("The upstream entity provides no data.");
            if (ConnectionKey == System.Guid.Empty) ConnectionKey = System.Guid.NewGuid();
            provider.DataConnections[ConnectionKey] = DataType;
        }

        /// <summary>The data the upstream transfer object gives for this link's connection.</summary>
        public DataReference RetrieveData(IFullContext context)
        {
            return ((Data.TransferDataObject)context.Project.Bind(Entity)).RetrieveData(context, ConnectionKey);
        }

        public void ReleaseDataConnection(IFullContext context)
        {
            var provider = context.Project.TryBind<DataObject>(Entity) as Data.TransferDataObject;
            if (provider != null) provider.DataConnections.Remove(ConnectionKey);
        }
    }
}
