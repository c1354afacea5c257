// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The object this data object adapts (binding to that object's type yields it), or null.</summary>
        public virtual object GetAdaptedObject() { return null; }

        /// <summary>Re-reads the values a data object shows from what it adapts.</summary>
        protected virtual void RefreshPropertyValues() { }
    }
}
