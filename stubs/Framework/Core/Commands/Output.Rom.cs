// Host stand-in: members part 004 calls.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        public void SetIfNotNull(T value)
        {
            if (value != null) Set(value);
        }
    }
}
