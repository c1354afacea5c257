/*
 * Holds one cleanup hook, CleanUpBeforeTimeout, which takes no arguments.
 */
#region

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface ISupportRegressionTimeout
    {
        void CleanUpBeforeTimeout();
    }
}
