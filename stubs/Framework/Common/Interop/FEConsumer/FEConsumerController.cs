// Host stand-in: the bridge to finite-element consumers; nothing is connected.
using System;

namespace Melmedex.Common.Interop.FEConsumer
{
    public class FEConsumerController
    {
        /// <summary>Whether a consumer plug-in for the application is built in (none is).</summary>
        public bool GetHasConsumerPlugin(string applicationSource) { return false; }
    }
}
