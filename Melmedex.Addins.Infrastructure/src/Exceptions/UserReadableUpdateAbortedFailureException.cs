namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    
    /// <summary>
    /// Class representing exceptions due to aborted update.
    /// </summary>
    [Serializable]
    public class UserReadableUpdateAbortedFailureException : UserReadableUpdateFailureException
    {
        /// <summary>
        /// Constructor for UserReadableUpdateAbortedFailureException
        /// </summary>
        public UserReadableUpdateAbortedFailureException()
            : base()
        { 
        }

        /// <summary>
        /// Constructor for UserReadableUpdateAbortedFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public UserReadableUpdateAbortedFailureException(string message)
            : base(message) 
        { 
        }

        /// <summary>
        /// Constructor for UserReadableUpdateAbortedFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public UserReadableUpdateAbortedFailureException(string message, Exception innerException)
            : base(message, innerException) 
        { 
        }
        
        /// <summary>
        /// Constructor for UserReadableUpdateAbortedFailureException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected UserReadableUpdateAbortedFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)  
        { 
        }
    }
}
