namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    using System.Security.Permissions;
    
    /// <summary>
    /// Exception class for inquire
    /// </summary>
    [Serializable]
    public class InquireException : System.Exception
    {
        /// <summary>
        /// Filled only by the internal name-and-message constructor. It is null for the public
        /// constructors and after deserialization.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// InquireException
        /// </summary>
        public InquireException()
            : base()
        {
        }

        /// <summary>
        /// InquireException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public InquireException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// InquireException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public InquireException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }

        /// <summary>
        /// InquireException
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="message">Message associated with error</param>
        internal InquireException(string name, string message)
            :base(message) 
        {
            // The first string is the name and the second is the message. Swapping them still
            // compiles, because both are strings.
            this.name = name;
        }

        /// <summary>
        /// InquireException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected InquireException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) 
        {
        }

        /// <summary>
        /// Gets name
        /// </summary>
        internal string Name
        {
            // Visible only inside this assembly. Callers elsewhere see just the message.
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Adds nothing beyond the base state, so the name does not survive serialization.
            // Callers need SerializationFormatter permission because of the demand.
            base.GetObjectData(info, context);
        }
    }
}
