// Host stand-in: the id under which a data object is kept across saves.
using System;

namespace Melmedex.Core.DataModel
{
    [Serializable]
    public class PersistentDataId
    {
        public PersistentDataId(string id) { Id = id; }
        public string Id { get; private set; }
        public override bool Equals(object obj) { return obj is PersistentDataId o && o.Id == Id; }
        public override int GetHashCode() { return Id == null ? 0 : Id.GetHashCode(); }
        public override string ToString() { return Id; }
    }
}
