/*
 * Delegates for starting an inquiry by special tag, and for replacing an add-in's polling interval
 * with another int.
 */
#region


using Melmedex.Addins.Infrastructure.Solving.Inquiring;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    internal delegate void PerformInquire(string specialTag);

    internal delegate int OverridePollingInterval(int addinSpecifiedPollingInterval);
}
