// Host stand-in: the bridge to finite-element consumers; nothing is connected.
using System;

namespace Melmedex.Common.Interop.FEConsumer
{
    public class FEConsumerController
    {
    }
}
