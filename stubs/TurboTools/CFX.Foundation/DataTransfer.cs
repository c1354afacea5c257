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
        public DataReference Source { get; set; }
        public virtual void AcquireDataConnection(IFullContext context) { }
    }
}
