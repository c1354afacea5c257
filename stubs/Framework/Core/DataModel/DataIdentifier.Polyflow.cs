// Host stand-in: members part 003 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        public TypeNamePair GetTypeNamePair() { return new TypeNamePair(Type, Name); }
    }
}
