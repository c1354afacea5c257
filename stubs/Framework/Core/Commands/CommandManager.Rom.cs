// Host stand-in: members part 004 calls.
namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>The arguments of an invocation by name.</summary>
        public partial class ArgDictionary : ArgumentDictionary { }
    }
}
