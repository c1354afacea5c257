// Host stand-in: a context that runs in a project.
using System;

namespace Melmedex.Core
{
    public interface IExecutionContext
    {
        Melmedex.Core.DataModel.ProjectSystem.Project Project { get; }
    }
}
