/*
 * Disposable inquiry contract: BeginInquireJob takes a special tag and returns a bool, alongside
 * completion and stop events and FlushBackgroundException.
 */
using System;

using Melmedex.Addins.Infrastructure.Solving.Inquiring;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IInquireProxy : IDisposable
    {
        event EventHandler<InquireCompletedEventArgs> OnInquireComplete;

        event EventHandler StopInquiring;

        bool BeginInquireJob(string specialTag);
        void FlushBackgroundException();
    }
}
