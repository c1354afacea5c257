/*
 * Output filter for sandbox reconnects; None has value zero and is the default.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing
{
    internal enum SandboxReconnectOutputFilter
    {
        None,
        CancelFilesOnly
    }
}
