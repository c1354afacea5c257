// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataEntityAttribute
    {
        /// <summary>Declares the entity type name explicitly.</summary>
        public DataEntityAttribute(string typeEqualsString, bool unused = false) { Name = typeEqualsString; }
    }
}
