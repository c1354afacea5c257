// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The flag says whether the object is saved with its container; one that is not (a helper entity the
        /// container makes again when constructed) is a member of the container all the same.</summary>
        protected DataObject(string name, DataObjectContainer container, bool isPersistent) : this(name, container) { IsPersistentObject = isPersistent; }

        /// <summary>Whether the container's Save writes this object (false for helper entities made with the flag off).</summary>
        public bool IsPersistentObject { get; private set; } = true;

        /// <summary>The object this data object adapts (binding to that object's type yields it), or null.</summary>
        public virtual object GetAdaptedObject() { return null; }

        /// <summary>This data object, or the object it adapts, as T.</summary>
        public T TryBind<T>() where T : class { return this as T ?? GetAdaptedObject() as T; }

        /// <summary>Re-reads the values a data object shows from what it adapts.</summary>
        protected virtual void RefreshPropertyValues() { }
    }
}
