/*
 * Exposes one method, Connect, which takes a remote host string.
 */
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;

namespace Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces
{
    public interface IDirectProgressConnectionCallback
    {
        void Connect(string remoteHost);
    }
}
