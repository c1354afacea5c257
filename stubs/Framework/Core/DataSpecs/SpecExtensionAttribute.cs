// Host stand-in: the base of attributes that add information to a member's spec.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public abstract partial class SpecExtensionAttribute : Attribute
    {
    }
}
