/*
 * Defines a separate exception type that can be caught on its own and holds only the message and
 * inner exception that Exception stores.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions
{
    /// <summary>
    /// The exception survives serialization intact only with both this attribute and the protected
    /// constructor below.
    /// </summary>
    [Serializable()]
    public class DuplicateSystemElementsException : Exception
    {
        public DuplicateSystemElementsException() :base() { }
        public DuplicateSystemElementsException(string message): base(message) { }
        public DuplicateSystemElementsException(string message, Exception innerException): base(message, innerException) { }

        protected DuplicateSystemElementsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
