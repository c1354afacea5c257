// Host stand-in: members of the add-in base that parts 002 and 003 call.
using System;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The version of the add-in that saved the project being opened.</summary>
        public Version PersistedVersion { get; set; }

        /// <summary>The folder name of the add-in's files under each system's folder.</summary>
        public string AddinDirectoryName { get; set; }
    }
}
