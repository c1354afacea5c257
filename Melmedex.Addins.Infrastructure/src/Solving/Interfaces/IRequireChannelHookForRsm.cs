/*
 * Extends IInquireJobFiles for RSM with the tags to inquire, a flag for whether inquiring is on,
 * an inquire frequency as an int, and RsmHookIsSet, a call with no arguments.
 */
#region

using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Inquiring;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.Updating;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface IRequireChannelHookForRsm : IInquireJobFiles
    {
        IEnumerable<string> InquireTags { get; }

        bool PerformInquiring { get; }

        int InquireFrequency { get; }

        void RsmHookIsSet();
    }
}
