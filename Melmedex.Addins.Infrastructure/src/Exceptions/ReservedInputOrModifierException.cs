namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    using System.Security.Permissions;
    
    /// <summary>
    /// Exception class for Reserved input and modifier
    /// </summary>
    [Serializable]
    public class ReservedInputOrModifierException : System.Exception
    {
        /// <summary>
        /// Set only through the internal two-string constructor. Every public constructor leaves it
        /// null.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// ReservedInputOrModifierException
        /// </summary>
        public ReservedInputOrModifierException()
            : base()
        { 
        }

        /// <summary>
        /// ReservedInputOrModifierException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public ReservedInputOrModifierException(string message)
            : base(message)
        { 
        }

        /// <summary>
        /// ReservedInputOrModifierException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public ReservedInputOrModifierException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }

        /// <summary>
        /// ReservedInputOrModifierException
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="message">Message associated with this error</param>
        internal ReservedInputOrModifierException(string name, string message)
            : base(message)
        {
            // The name is stored separately from the message, so code in this assembly can tell
            // which entry was reserved without parsing text.
            this.name = name;
        }

        /// <summary>
        /// ReservedInputOrModifierException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected ReservedInputOrModifierException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { 
        }

        /// <summary>
        /// Gets name
        /// </summary>
        internal string Name
        {
            // Internal, so handlers in other assemblies cannot see the name. Returns null unless
            // the internal constructor supplied it.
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
            // Writes only the base Exception state. The name is not put into info and the
            // serialization constructor does not read it, so a deserialized instance has a null
            // Name. Callers need SerializationFormatter permission because of the demand.
            base.GetObjectData(info, context);
        }
    }
}
