// Host stand-in: the exceptions of the host's command framework.
using System;

namespace Melmedex.Core.Commands
{
    [Serializable]
    public partial class CommandFailedException : Exception
    {
        public CommandFailedException() { }
        public CommandFailedException(string message) : base(message) { }
        public CommandFailedException(string message, Exception inner) : base(message, inner) { }
    }

    [Serializable]
    public partial class UserReadableFailureException : Exception
    {
        public UserReadableFailureException() { }
        public UserReadableFailureException(string message) : base(message) { }
        public UserReadableFailureException(string message, Exception inner) : base(message, inner) { }
        protected UserReadableFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public partial class ApplicationBusyException : UserReadableFailureException
    {
        public ApplicationBusyException() { }
        public ApplicationBusyException(string message) : base(message) { }
        public ApplicationBusyException(string message, Exception inner) : base(message, inner) { }
    }
}
