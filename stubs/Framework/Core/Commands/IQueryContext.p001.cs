// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext : IExecutionContext
    {
    }
}
