using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Solve settings helper
    /// </summary>
    public static class SolveSettingsHelper
    {
        /// <summary>
        /// Returns true if this is running on a DPS remote evaluator
        /// </summary>
        public static bool IsDpsRemoteEvaluator()
        {
            // This is true on a remote job whatever update method the project is set to.
            return ApplicationConfiguration.DefaultConfiguration.IsRunningAsDpdbJob;
        }

        /// <summary>
        /// Returns true if this is DPS, running locally on this computer
        /// </summary>
        public static bool IsDpsLocalComputer()
        {
            // Both conditions must hold: the update method is Dps, and this process is not itself
            // a remote job.
            return ((GetDesignPointUpdateMethod.InvokeAndWait(CurrentContext.AsQueryContext) == "Dps") && !ApplicationConfiguration.DefaultConfiguration.IsRunningAsDpdbJob);
        }
    }
}
