/*
 * Provides one more exception type derived from Exception that adds no state or behavior beyond
 * its constructors.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions
{
    [Serializable()]
    public class SolverTypeInconsistencyException : Exception
    {
        public SolverTypeInconsistencyException() :base() { }
        public SolverTypeInconsistencyException(string message): base(message) { }
        public SolverTypeInconsistencyException(string message, Exception innerException): base(message, innerException) { }

        /// <summary>
        /// Without this constructor, deserializing the exception fails, because the formatter looks
        /// for exactly this signature.
        /// </summary>
        protected SolverTypeInconsistencyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
