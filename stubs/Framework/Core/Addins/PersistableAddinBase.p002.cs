// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The version of the add-in's persisted model.</summary>
        public virtual Version Version { get { return new Version(1, 0); } }
    }
}
