// Host stand-in: members part 001 calls.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        public MessageType MessageType { get; private set; } = MessageType.Error;
        public bool IncludeCallStack { get; private set; } = true;
        public DataContainerReference DataContainerReference { get; private set; }

        public UserReadableFailureException OverrideVisibility(MessageType messageType) { MessageType = messageType; return this; }
        public void SetMessageType(MessageType messageType) { MessageType = messageType; }
        public UserReadableFailureException SetIncludeCallStack(bool includeCallStack) { IncludeCallStack = includeCallStack; return this; }
        public void SetDataContainerReference(DataContainerReference container) { DataContainerReference = container; }
    }
}
