// Host stand-in: thrown when a container lock can not be taken.
namespace Melmedex.Core.Commands
{
    public partial class ContainerLockException : System.Exception
    {
        public ContainerLockException(string message) : base(message) { }
    }
}
