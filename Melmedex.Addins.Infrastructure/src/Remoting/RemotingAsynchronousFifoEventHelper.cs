using System;
using System.Collections.Generic;
using System.Threading;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>
    /// Helper class to add framework event and remote event runnable event.
    /// </summary>
    public class RemotingAsynchronousFifoEventHelper : IDisposable
    {
        /// <summary>
        /// Auto reset event used to wait for message queue arrival
        /// </summary>
        private AutoResetEvent fifoEvent;

        /// <summary>
        /// Thread Wrapper object for FIFO queue
        /// </summary>
        private ThreadWrapper fifoService;

        /// <summary>
        /// Fifo queue lock instance
        /// </summary>
        private object fifoQueueLock;

        /// <summary>
        /// Fifo event to process
        /// </summary>
        private Queue<FrameworkEventHandler> fifoQueue;

        /// <summary>
        /// Disposable pattern
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemotingAsynchronousFifoEventHelper"/> class.
        /// </summary>
        public RemotingAsynchronousFifoEventHelper()
        {
            disposed = false;
            fifoQueueLock = new Object();
            fifoEvent = new AutoResetEvent(false);
            fifoQueue = new Queue<FrameworkEventHandler>();
            // The worker thread starts here, so a handler can run as soon as it is queued.
            fifoService = new ThreadWrapper(new ParameterizedThreadStart(ServiceAsynchronousFifoQueue));
            fifoService.Start();
        }
        
        /// <summary>
        /// Sets a run loop Framework event happen on FIFO mode.
        /// </summary>
        /// <param name="eventHandler">The FrameworkEventHandler to add.</param>
        public void FrameworkAsynchronousFifoEvent(FrameworkEventHandler eventHandler)
        {
            try
            {
                lock (fifoQueueLock)
                {
                    // Only the enqueue is guarded; handlers run later on the worker thread,
                    // outside these catch blocks.
                    fifoQueue.Enqueue(eventHandler);
                }
            }
            catch ( AddinUserException exception )
            {
                // The calling assembly supplies the context used to format the message.
                ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(System.Reflection.Assembly.GetCallingAssembly(), exception.Message), exception);
            }
            catch ( Exception exception )
            {
                ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(System.Reflection.Assembly.GetCallingAssembly(), "An unexpected error occurred: {0}", exception.Message), exception);
            }
        }

        /// <summary>
        /// Disposable pattern
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of this object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (!this.disposed && disposing)
            {
                // Signaling the event ends the service loop; handlers still queued are never run.
                fifoEvent.Set();
            }
            this.disposed = true;
        }

        /// <summary>
        /// Service a FIFO event queue
        /// </summary>
        /// <param name="parameter">Parameter object</param>
        private void ServiceAsynchronousFifoQueue(object parameter)
        {
            // Only Dispose sets the event, so each 10 ms timeout is one pass and a signal ends the
            // loop.
            while(!fifoEvent.WaitOne(10, false))
            {
                FrameworkEventHandler handler = null;

                lock (fifoQueueLock)
                {
                    // At most one handler per pass, so 100 queued handlers take at least about one
                    // second to drain.
                    if (fifoQueue.Count > 0)
                    {
                        handler = fifoQueue.Dequeue();
                    }
                }

                if (handler != null)
                {
                    // Runs outside the lock so a handler can queue further events; handlers run
                    // one at a time in arrival order.
                    try
                    {
                        handler();
                    }
                    catch ( AddinUserException exception )
                    {
                        ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(handler.Method.Module.Assembly, exception.Message), exception);
                    }
                    catch ( Exception exception )
                    {
                        ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(handler.Method.Module.Assembly, "An unexpected error occurred: {0}", exception.Message), exception);
                    }
                }
            }
        }
    }
}
