// Host stand-in: a data object that adapts an object of another model (binding to that object's type yields it).
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract class TypedAdapterDataObject<T> : DataObject where T : class
    {
        protected TypedAdapterDataObject() { }
        protected TypedAdapterDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public T AdaptedObject { get; protected set; }
        public override object GetAdaptedObject() { return AdaptedObject; }
    }
}
