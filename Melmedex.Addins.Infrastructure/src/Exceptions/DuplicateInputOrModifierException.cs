namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// Exception class for Duplicate input and modifier
    /// </summary>
    [Serializable]
    public class DuplicateInputOrModifierException : System.Exception
    {
        /// <summary>
        /// Holds the name given to the internal two-string constructor. It stays null when any
        /// public constructor is used.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// DuplicateInputOrModifierException
        /// </summary>
        public DuplicateInputOrModifierException()
            : base()
        { 
        }

        /// <summary>
        /// DuplicateInputOrModifierException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public DuplicateInputOrModifierException(string message)
            : base(message)
        { 
        }

        /// <summary>
        /// DuplicateInputOrModifierException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public DuplicateInputOrModifierException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }

        /// <summary>
        /// DuplicateInputOrModifierException
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="message">Message associated with this error</param>
        internal DuplicateInputOrModifierException(string name, string message)
            : base(message)
        {
            // The name is kept apart from the message, so code in this assembly can read which
            // entry was duplicated without parsing the text.
            this.name = name;
        }

        /// <summary>
        /// DuplicateInputOrModifierException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected DuplicateInputOrModifierException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { 
        }

        /// <summary>
        /// Gets name
        /// </summary>
        internal string Name
        {
            // Internal, so only this assembly can read the name. Returns null unless the internal
            // constructor set it.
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
            // Writes only the base Exception state. The name is not stored in info and is not
            // restored by the serialization constructor, so Name is null after deserialization.
            // The permission demand applies to every caller.
            base.GetObjectData(info, context);
        }
    }
}
