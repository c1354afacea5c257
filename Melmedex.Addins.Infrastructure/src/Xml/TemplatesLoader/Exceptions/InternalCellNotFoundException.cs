/*
 * Declares another serializable exception subclass whose four constructors each forward unchanged
 * to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions
{
    [Serializable()]
    public class InternalCellNotFoundException : Exception
    {
        public InternalCellNotFoundException() :base() { }
        public InternalCellNotFoundException(string message): base(message) { }
        /// <summary>
        /// Keeps a lower-level failure as the inner exception, so its type and stack trace stay
        /// available to whoever catches this one.
        /// </summary>
        public InternalCellNotFoundException(string message, Exception innerException): base(message, innerException) { }

        protected InternalCellNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
