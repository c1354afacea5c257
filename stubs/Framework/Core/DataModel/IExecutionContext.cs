// Host stand-in: the part every command and query context shares: the project it works on.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    public partial interface IExecutionContext
    {
        Project Project { get; }
    }
}
