/*
 * General SEC settings: a solver tag, plugin and bootstrap plugin names, and flags for stdout and
 * stderr capture.
 */
#region

using System.Collections.Generic;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces
{
    public interface IProvideGeneralSecInformation
    {
        string SolverTag { get; }

        IEnumerable<string> SecPluginNames { get; }
        IEnumerable<string> SecBootstrapPluginNames { get; }

        bool EnableCaptureStdout { get; }
        bool EnableCaptureStderr { get; }
    }
}
