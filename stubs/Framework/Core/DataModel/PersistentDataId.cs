// Host stand-in: the identifier of a data object that stays the same across saves (the stand-in uses the reference's text).
using System;

namespace Melmedex.Core.DataModel
{
    [Serializable]
    public partial class PersistentDataId
    {
        public PersistentDataId() : this(Guid.NewGuid().ToString()) { }
        public PersistentDataId(string id) { Id = id; }
        public string Id { get; private set; }
        public override string ToString() { return Id; }
        public override bool Equals(object obj) { return obj is PersistentDataId o && o.Id == Id; }
        public override int GetHashCode() { return Id == null ? 0 : Id.GetHashCode(); }
    }
}
