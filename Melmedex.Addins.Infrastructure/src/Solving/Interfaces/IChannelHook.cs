/*
 * Attaches an implementer to a SecCommunicationChannelBase channel through one method.
 */
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IChannelHook
    {
        void SetOnChannel(SecCommunicationChannelBase channel);
    }
}
