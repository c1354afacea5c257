/*
 * Decides whether a nonzero exit code is ignored, and throws a descriptive error for an exit code.
 */
using Melmedex.Addins.Infrastructure.Solving.Updating;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface ISolverErrorProvider
    {
        bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data);

        void ThrowDescriptiveErrorForExitCode(int exitCode);
    }
}
