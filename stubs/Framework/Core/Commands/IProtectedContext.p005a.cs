// Host stand-in: members part 005 calls.
namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        /// <summary>Whether the context may change the data model (a command's context may).</summary>
        bool AllowDataWrite { get; }
    }

    public partial class ExecutionContext
    {
        public bool AllowDataWrite { get { return true; } }
    }
}
