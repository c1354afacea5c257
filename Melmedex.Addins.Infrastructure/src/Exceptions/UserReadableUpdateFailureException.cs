namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    using Melmedex.Core.Commands;
    
    /// <summary>
    /// Class representing exception arising during update of design points
    /// </summary>
    [Serializable]
    public class UserReadableUpdateFailureException : UserReadableFailureException
    {
        /// <summary>
        /// Constructor for UserReadableUpdateFailureException
        /// </summary>
        public UserReadableUpdateFailureException()
            : base()
        { 
        }

        /// <summary>
        /// Constructor for UserReadableUpdateFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public UserReadableUpdateFailureException(string message)
            : base(message) 
        { 
        }

        /// <summary>
        /// Constructor for UserReadableUpdateFailureException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public UserReadableUpdateFailureException(string message, Exception innerException)
            : base(message, innerException) 
        { 
        }

        /// <summary>
        /// Constructor for UserReadableUpdateFailureException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected UserReadableUpdateFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)  
        { 
        }
    }
}
