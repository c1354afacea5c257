/*
 * Decides on every read, with nothing cached, whether the direct progress connection is switched
 * on, from one process environment variable. The feature is off when the variable is unset or
 * empty, or is exactly "0". Any other value turns it on.
 */
using System;

namespace Melmedex.Addins.Infrastructure.Solving.Progress
{
    internal static class ProgressUtilities
    {
        private const string EnableDirectProgressConnectionEnvironmentVariableName = "WB_ENABLE_DIRECT_PROGRESS_CONNECTION";

        internal static bool IsDirectProgressConnectionEnabled
        {
            get
            {
                // Disabled by default, need to enable with environment variable "WB_ENABLE_DIRECT_PROGRESS_CONNECTION=1".
                string environmentVariableValue = Environment.GetEnvironmentVariable(EnableDirectProgressConnectionEnvironmentVariableName);
                if (string.IsNullOrEmpty(environmentVariableValue))
                {
                    return false;
                }

                // The comparison is exact and untrimmed, so "0" disables, but " 0", "00" or
                // "false" all enable.
                if (environmentVariableValue == "0")
                {
                    return false;
                }

                return true;
            }
        }
    }
}
