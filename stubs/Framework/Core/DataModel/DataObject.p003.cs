// Host stand-in: members part 003 calls.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        TypeSpec _typeSpec;

        /// <summary>The specs of this object's members; the object may edit them (option lists).</summary>
        public TypeSpec TypeSpec { get { return _typeSpec ?? (_typeSpec = new TypeSpec(GetType())); } }
    }
}
