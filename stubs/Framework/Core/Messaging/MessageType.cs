// Host stand-in: the kinds of user message.
namespace Melmedex.Core.Messaging
{
    public enum MessageType { Information, Info = Information, INFO = Information, Warning, Error, Alert }
}
