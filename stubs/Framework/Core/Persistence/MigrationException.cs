// Host stand-in: a stored project that a migration handler cannot bring up to date.
using System;

namespace Melmedex.Core.Persistence
{
    public class MigrationException : Exception
    {
        public MigrationException(string message) : base(message) { }
        public MigrationException(string message, Exception inner) : base(message, inner) { }
    }
}
