// Host stand-in: a migration that cannot complete.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public class MigrationException : Exception
    {
        public MigrationException(string message) : base(message) { }
    }
}
