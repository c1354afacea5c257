// Host stand-in: types of the legacy-database migration.
using System;

namespace Melmedex.WBDBMigrate
{
    public static class Manager
    {
        public delegate void ResumeWBDBDelegate(Melmedex.WBDBMigrate.DataModel.WBDB wbdb, Melmedex.Core.Commands.IProtectedContext commandContext);
    }
}
