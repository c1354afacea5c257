namespace Melmedex.Addins.Infrastructure.Exceptions
{
    using System;
    using System.Security.Permissions;
    
    /// <summary>
    /// Exception class for channel died
    /// </summary>
    [Serializable]
    public class ChannelDiedException : System.Exception
    {
        /// <summary>
        /// Set only by the internal name-and-message constructor. Every public constructor leaves
        /// it null.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// ChannelDiedException
        /// </summary>
        public ChannelDiedException()
            : base()
        {
        }

        /// <summary>
        /// ChannelDiedException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        public ChannelDiedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// ChannelDiedException
        /// </summary>
        /// <param name="message">Message associated with this error</param>
        /// <param name="innerException">innerException</param>
        public ChannelDiedException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }

        /// <summary>
        /// ChannelDiedException
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="message">Message associated with this error</param>
        internal ChannelDiedException(string name, string message)
            :base(message) 
        {
            // Only code in this assembly can reach this constructor, so only this assembly can
            // attach a name.
            this.name = name;
        }

        /// <summary>
        /// ChannelDiedException
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected ChannelDiedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) 
        {
        }

        /// <summary>
        /// Gets name
        /// </summary>
        internal string Name
        {
            // Internal, so handlers in other assemblies see only Message and cannot read the name.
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
            // Writes only the base Exception state. The name is not added to info, and the
            // serialization constructor does not read it back, so a deserialized instance has a
            // null Name. Callers need SerializationFormatter permission because of the demand
            // above.
            base.GetObjectData(info, context);
        }
    }
}
