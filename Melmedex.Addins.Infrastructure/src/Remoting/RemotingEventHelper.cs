/*
 * Runs framework event handlers and reports their failures through ErrorHelper rather than letting
 * them reach the caller. FrameworkAutoEvent chooses a route: during an API call it invokes the
 * handler directly; otherwise it tries FrameworkSynchronousEvent and, on a busy exception, queues
 * the handler through UIManager.InvokeAsync. Each route publishes AddinUserException and other
 * exceptions as messages. An EventPublishFailedException is searched for a busy exception, which
 * is rethrown and so can reach FrameworkAutoEvent's fallback.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Views;
using System;
using System.Reflection;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    public static class RemotingEventHelper
    {
        #region Public Methods
        /// <summary>
        /// Invokes the framework event handler, using different methods depending on if the call is occurring.
        /// </summary>
        /// <param name="callOccurring">If this is called from an API call or not.</param>
        /// <param name="eventHandler">The event handler to invoke.</param>
        public static void FrameworkAutoEvent(bool callOccurring, FrameworkEventHandler eventHandler)
        {
            // Trigger asynchronous event if an API call is in process to prevent possible race conditions.
            if (callOccurring)
            {
                // Runs the handler on the current thread at once instead of dispatching it, and
                // skips the busy fallback below.
                FrameworkAsynchronousEvent(eventHandler);
                return;
            }

            // If API call is not occurring, attempt to invoke the event synchronously.
            try
            {
                // A busy exception reaches the catch clauses below when it escapes
                // FrameworkSynchronousEvent's own handlers, for example the rethrow for an
                // EventPublishFailedException that holds one.
                FrameworkSynchronousEvent(eventHandler);
            }
            catch (FrameworkBusyException)
            {
                // Both busy kinds fall back to queuing the handler through UIManager rather than
                // dropping it.
                FrameworkAsynchronousFIFOEvent(eventHandler);
            }
            catch (ApplicationBusyException)
            {
                FrameworkAsynchronousFIFOEvent(eventHandler);
            }
        }

        public static void FrameworkSynchronousEvent(FrameworkEventHandler eventHandler)
        {
            FrameworkSynchronousEvent(null, eventHandler);
        }

        public static void FrameworkSynchronousEvent(IFullContext context, FrameworkEventHandler eventHandler)
        {
            try
            {
                if (context != null)
                {
                    // With a context, the handler goes through the context's InvokeOperationAsync
                    // under the label "Async Event", and the UI manager is not consulted.
                    context.InvokeOperationAsync("Async Event", () => eventHandler());
                }
                else if (UIManager.IsRunningInteractively)
                {
                    // Without a context but with an interactive UI, the UI manager runs the
                    // handler, labelled by the handler's method name.
                    UIManager.Instance.InvokeOperation(eventHandler.Method.Name, () => eventHandler(), true);
                }
                else
                {
                    // With neither a context nor an interactive UI, the handler runs directly on
                    // the current thread under that method's own error handling.
                    FrameworkAsynchronousEvent(eventHandler);
                }
            }
            catch (AddinUserException ex)
            {
                ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(Assembly.GetCallingAssembly(), ex.Message), ex);
            }
            catch (EventPublishFailedException ex)
            {
                // Errors that hold no busy exception leave nothing to report and are dropped; the
                // first busy one ends the loop by throwing out of this method.
                foreach (Exception errorException in ex.Errors)
                {
                    RemotingEventHelper.ReThrowCorrectBusyExceptionIfNecessary(errorException);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(Assembly.GetCallingAssembly(), "An unexpected error occurred: {0}", ex.Message), ex);
            }
        }

        public static void FrameworkAsynchronousEvent(FrameworkEventHandler eventHandler)
        {
            try
            {
                eventHandler();
            }
            catch (AddinUserException ex)
            {
                ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(Assembly.GetCallingAssembly(), ex.Message), ex);
            }
            catch (EventPublishFailedException ex)
            {
                foreach (Exception errorException in ex.Errors)
                {
                    RemotingEventHelper.ReThrowCorrectBusyExceptionIfNecessary(errorException);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(Assembly.GetCallingAssembly(), "An unexpected error occurred: {0}", ex.Message), ex);
            }
        }

        public static void FrameworkAsynchronousEvent<T, TTracker>(TTracker asynchronousEventTracker, Func<TTracker, T> asynchronousEventTrackerFactory, FrameworkEventHandler eventHandler) where T : IDisposable
        {
            try
            {
                // The factory turns the tracker into an IDisposable that is kept for the handler's
                // run; the using block disposes it before any catch clause below publishes an
                // error.
                using (asynchronousEventTrackerFactory(asynchronousEventTracker))
                {
                    eventHandler();
                }
            }
            catch (AddinUserException ex)
            {
                ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(Assembly.GetCallingAssembly(), ex.Message), ex);
            }
            catch (EventPublishFailedException ex)
            {
                foreach (Exception errorException in ex.Errors)
                {
                    RemotingEventHelper.ReThrowCorrectBusyExceptionIfNecessary(errorException);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(Assembly.GetCallingAssembly(), "An unexpected error occurred: {0}", ex.Message), ex);
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Invokes the given event handler by invoking an asynchronous call to Workbench.
        /// </summary>
        private static void FrameworkAsynchronousFIFOEvent(FrameworkEventHandler eventHandler)
        {
            try
            {
                // These catch clauses cover failures raised by the InvokeAsync call itself; the
                // handler's method name labels the queued operation.
                UIManager.Instance.InvokeAsync(eventHandler.Method.Name, () => eventHandler());
            }
            catch (AddinUserException ex)
            {
                ErrorHelper.PublishExceptionMessage(Translator.TryFormatWithContext(Assembly.GetCallingAssembly(), ex.Message), ex);
            }
            catch (EventPublishFailedException ex)
            {
                foreach (Exception errorException in ex.Errors)
                {
                    RemotingEventHelper.ReThrowCorrectBusyExceptionIfNecessary(errorException);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.PublishExceptionMessage(Message.FormatWithContext(Assembly.GetCallingAssembly(), "An unexpected error occurred: {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Throws a new exception of the same busy kind with a generic message, wrapping the
        /// original as the inner exception; any other exception type returns without effect.
        /// </summary>
        private static void ReThrowCorrectBusyExceptionIfNecessary(Exception e)
        {
            if (e is ApplicationBusyException)
            {
                throw new ApplicationBusyException("Another application is busy.", e);
            }
            else if (e is FrameworkBusyException)
            {
                throw new FrameworkBusyException("Framework is busy.", e);
            }
        }
        #endregion Private Methods
    }
}
