namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    
    /// <summary>
    /// Class representing exceptions due to a standard update failure that will be removed as a side
    /// effect of an abort if one occurs.
    /// </summary>
    [Serializable]
    public class UserReadableConcealableDuringAbortUpdateFailureException : UserReadableUpdateFailureException
    {
        /// <summary>
        /// Constructor for UserReadableConcealableDuringAbortUpdateFailureException
        /// </summary>
        public UserReadableConcealableDuringAbortUpdateFailureException()
            : base()
        { 
        }

        /// <summary>
        /// Constructor for UserReadableConcealableDuringAbortUpdateFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public UserReadableConcealableDuringAbortUpdateFailureException(string message)
            : base(message) 
        { 
        }

        /// <summary>
        /// Constructor for UserReadableConcealableDuringAbortUpdateFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public UserReadableConcealableDuringAbortUpdateFailureException(string message, Exception innerException)
            : base(message, innerException) 
        { 
        }

        /// <summary>
        /// Constructor for UserReadableConcealableDuringAbortUpdateFailureException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected UserReadableConcealableDuringAbortUpdateFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)  
        { 
        }
    }
}
