/*
 * Receives InquireCompletedEventArgs when an inquiry download completes.
 */
using Melmedex.Addins.Infrastructure.Solving.Inquiring;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IInquireJobFiles
    {
        void InquireDownloadComplete(InquireCompletedEventArgs eventArgs);
    }
}
