// Host stand-in: marks members internal to the product.
using System;

namespace Melmedex.Utilities
{
    [AttributeUsage(AttributeTargets.All)]
    public class MelvirenInternalAttribute : Attribute { }
}
