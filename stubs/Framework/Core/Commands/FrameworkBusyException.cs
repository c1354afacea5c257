// Host stand-in: thrown when the framework runs another command and can not take this one now.
namespace Melmedex.Core.Commands
{
    public partial class FrameworkBusyException : System.Exception
    {
        public FrameworkBusyException(string message) : base(message) { }
        public FrameworkBusyException(string message, System.Exception inner) : base(message, inner) { }
    }
}
