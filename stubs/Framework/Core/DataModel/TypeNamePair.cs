// Host stand-in: an entity type and name, which find a data object in its container.
namespace Melmedex.Core.DataModel
{
    public partial class TypeNamePair
    {
        public TypeNamePair(string type, string name) { Type = type; Name = name; }
        public string Type { get; private set; }
        public string Name { get; private set; }
    }
}
