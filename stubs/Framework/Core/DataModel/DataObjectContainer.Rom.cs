// Host stand-in: members part 004 calls.
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public bool TryGetDataObject<T>(TypeNamePair typeName, out T dataObject) where T : class
        {
            dataObject = GetDataObject(new DataIdentifier(ContainerReference == null ? null : ContainerReference.Name, typeName.Type, typeName.Name)) as T;
            return dataObject != null;
        }
    }

    public abstract partial class DataObject
    {
        /// <summary>Called after the object has been read from a saved project.</summary>
        protected internal virtual void OnLoad(Melmedex.Core.Persistence.PersistenceContext context) { }

        /// <summary>Called when the object goes away with its project.</summary>
        public virtual void ShutdownDataObject() { }
    }
}

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Whether the container's data changes with the design point.</summary>
        public bool IsParametric { get; set; }
    }
}
