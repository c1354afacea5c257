/*
 * Declares a serializable exception type with no members of its own; every constructor passes its
 * arguments unchanged to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions
{
    [Serializable()]
    public class CommandTypeNotResolvedException : Exception
    {
        public CommandTypeNotResolvedException() :base() { }
        public CommandTypeNotResolvedException(string message): base(message) { }
        public CommandTypeNotResolvedException(string message, Exception innerException): base(message, innerException) { }

        /// <summary>
        /// The runtime formatter calls this when deserializing, and it restores the message and
        /// inner exception from info.
        /// </summary>
        protected CommandTypeNotResolvedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
