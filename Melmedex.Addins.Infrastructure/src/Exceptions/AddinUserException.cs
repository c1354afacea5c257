namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;

    /// <summary>
    /// Exception class for all user exceptions for this add-in.
    /// </summary>
    [Serializable]
    public class AddinUserException : Exception
    {
        #region Members

        /// <summary>
        /// Marked NonSerialized, so the container reference is left out whenever the exception is
        /// serialized. On the receiving side AssociatedContainer is null.
        /// </summary>
        [NonSerialized]
        private DataContainerReference associatedContainer;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for AddinUserException
        /// </summary>
        public AddinUserException()
            : base() 
        {
        }

        /// <summary>
        /// Constructor for AddinUserException
        /// </summary>
        /// <param name="message">Message associated with error</param>
        public AddinUserException(string message)
            : base(message) 
        {
        }

        /// <summary>
        /// Constructor for AddinUserException
        /// </summary>
        /// <param name="message">Message associated with error</param>
        /// <param name="innerException">innerException</param>
        public AddinUserException(string message, Exception innerException)
            : this(message, innerException, null) 
        {
        }

        /// <summary>
        /// Constructor for AddinUserException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        /// <param name="associatedContainer">DataContainerReference</param>
        public AddinUserException(string message, Exception innerException, DataContainerReference associatedContainer)
            : base(message, innerException) 
        {
            // Null is accepted here, and the two-argument constructor passes null.
            this.associatedContainer = associatedContainer;
        }

        /// <summary>
        /// Constructor for AddinUserException
        /// </summary>
        /// <param name="context">StreamingContext</param>
        /// <param name="info">SerializationInfo</param>
        protected AddinUserException(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) 
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets DataContainer reference
        /// </summary>
        public DataContainerReference AssociatedContainer
        {
            // Returns null when the exception was built with any constructor other than the
            // four-argument one, and on every deserialized instance.
            get
            {
                return this.associatedContainer;
            }
        }
        #endregion
    }
}
