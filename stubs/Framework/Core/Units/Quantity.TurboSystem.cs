// Host stand-in: members part 005 calls.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>The quantity in the user's unit system for that quantity name; the stand-in's user units are the units given.</summary>
        public Quantity ConvertToUserUnit(string quantityName) { return this; }
    }
}
