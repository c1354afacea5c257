/*
 * Adds no state of its own: the four constructors pass through to Exception, so callers can throw
 * it bare, with a message, or wrapping an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions
{
    [Serializable]
    public class ValidationCodeInconsistencyException : Exception
    {
        public ValidationCodeInconsistencyException()
        {
        }

        public ValidationCodeInconsistencyException(string message)
            : base(message)
        {
        }

        public ValidationCodeInconsistencyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets binary serialization rebuild the exception; it needs the Serializable attribute
        /// above.
        /// </summary>
        protected ValidationCodeInconsistencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
