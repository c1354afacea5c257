// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public Quantity ConvertUnit(string unit, string quantityName) { return ConvertUnit(unit); }
    }
}
