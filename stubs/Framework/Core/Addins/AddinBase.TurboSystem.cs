// Host stand-in: members part 005 calls.
using System;

namespace Melmedex.Core.Addins
{
    public abstract partial class AddinBase
    {
        /// <summary>The add-in's version; by default its assembly's.</summary>
        public virtual Version Version { get { return GetType().Assembly.GetName().Version; } }
    }
}
