using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System;
using System.Globalization;
using System.Net.Sockets;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>
    /// Wraps calls to an external application, turning busy, lost-connection and other failures
    /// into warnings, user exceptions or invalid-operation exceptions according to the method
    /// family used.
    /// </summary>
    public class RemotingApiHelper
    {
        #region Instance Constructor
        private readonly IDiagnosticFileProvider diagnosticFileProvider;

        /// <summary>
        /// The busy and unknown-method messages are appended to caller messages when a busy
        /// exception is rethrown.
        /// </summary>
        public RemotingApiHelper(string messageName, string messageSource, string busyMessage, string unknownBusyMethodMessage, IDiagnosticFileProvider diagnosticFileProvider)
        {
            this.messageName = messageName;
            this.messageSource = messageSource;

            this.busyMessage = busyMessage;
            this.unknownBusyMethodMessage = unknownBusyMethodMessage;
            this.diagnosticFileProvider = diagnosticFileProvider;
        }
        #endregion Instance Constructor

        #region Instance Attributes
        private string messageName, messageSource, busyMessage, unknownBusyMethodMessage;
        private int callOccurringReferenceCount;
        #endregion Instance Attributes

        #region Instance Properties
        /// <summary>
        /// Returns a value indicating whether a call is currently being processed by this helper instance.
        /// </summary>
        public bool CallOccurring
        {
            get
            {
                // Counts nested wrapped calls; the count is a plain int, so it is only accurate
                // when calls come from one thread at a time.
                return (callOccurringReferenceCount > 0);
            }
        }
        #endregion Instance Properties

        #region NON-FATAL API METHODS
        /// <summary>
        /// Non-fatal call: returns errorValue after publishing a warning, except that a busy
        /// exception is always rethrown with an extended message.
        /// </summary>
        public TReturn NonfatalApiMethod<TReturn>(string message, TReturn errorValue, RemotingApiMethod<TReturn> callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                return callback();
            }
            catch (ApplicationBusyException ex)
            {
                // Always throws, so control never reaches the errorValue return from this path.
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                // A socket failure means the application may have crashed, so diagnostics are
                // published before the warning.
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                ErrorHelper.PublishWarningMessage(Message.Format("{0} Either the application crashed or Workbench lost communication with it ({1}).", message, ex.Message), messageName, messageSource);
            }
            catch (Exception ex)
            {
                // Log the message as a warning
                ErrorHelper.PublishWarningMessage(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message), messageName, messageSource);
            }
            finally
            {
                // Guarded so the count never goes below zero.
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }

            return errorValue;
        }

        /// <summary>
        /// Non-fatal call without a result; failures other than busy are published as warnings and
        /// swallowed.
        /// </summary>
        public void NonfatalApiMethod(string message, RemotingApiMethod callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                callback();
            }
            catch (ApplicationBusyException ex)
            {
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                ErrorHelper.PublishWarningMessage(Message.Format("{0} Either the application crashed or Workbench lost communication with it ({1}).", message, ex.Message), messageName, messageSource);
            }
            catch (Exception ex)
            {
                // Log the message as a warning
                ErrorHelper.PublishWarningMessage(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message), messageName, messageSource);
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }
        }
        #endregion NON-FATAL API METHODS

        #region FATAL API METHODS
        /// <summary>
        /// This method takes a message, and the callback method.
        /// It is used with API methods that invoke application actions that may fail for reasons
        /// that would be caused by the user of the framework.
        /// Any failure exception will throw an exception because an attempt to modify the
        /// project file has already begun. It is not safe to continue using the external application
        /// in this case.
        /// </summary>
        /// <param name="message">Message for thrown exception</param>
        /// <param name="callback">Method that should be called.</param>
        public TReturn FatalApiMethodUserError<TReturn>(string message, RemotingApiMethod<TReturn> callback)
        {
            return FatalApiMethodUserError(message, null, callback);
        }

        /// <summary>
        /// This method takes a message, a container and the callback method.
        /// It is used with API methods that invoke application actions that may fail for reasons
        /// that would be caused by the user of the framework.
        /// Any failure exception will throw an exception because an attempt to modify the
        /// project file has already begun. It is not safe to continue using the external application
        /// in this case.
        /// </summary>
        /// <param name="message">Message for thrown exception</param>
        /// <param name="container">The container that may be in an inconsistent state due to a faild operation</param>
        /// <param name="callback">Method that should be called.</param>
        public TReturn FatalApiMethodUserError<TReturn>(string message, DataContainerReference container, RemotingApiMethod<TReturn> callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            // Fatal variant: every failure becomes an exception, with the container attached only
            // to the lost-connection case.
            try
            {
                return callback();
            }
            catch (ApplicationBusyException ex)
            {
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                throw new AddinUserException(Message.Format("{0} Either the application crashed or Workbench lost communication with it.", message), ex, container);
            }
            catch (Exception ex)
            {
                // The original exception is not kept as the inner exception here; only its message
                // survives.
                throw new AddinUserException(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message));
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }

            // Only reachable in the compiler's view, since every catch block throws.
            return default(TReturn);
        }

        /// <summary>
        /// Same as the container overload with no container attached.
        /// </summary>
        public void FatalApiMethodUserError(string message, RemotingApiMethod callback)
        {
            FatalApiMethodUserError(message, null, callback);
        }

        /// <summary>
        /// Like the typed overload, every failure propagates, so the caller's operation is
        /// abandoned.
        /// </summary>
        public void FatalApiMethodUserError(string message, DataContainerReference container, RemotingApiMethod callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                callback();
            }
            catch (ApplicationBusyException ex)
            {
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                throw new AddinUserException(Message.Format("{0} Either the application crashed or Workbench lost communication with it.", message), ex, container);
            }
            catch (Exception ex)
            {
                throw new AddinUserException(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message));
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }
        }

        /// <summary>
        /// This method takes a message and the callback method.
        /// It is used with API methods that are not supposed to throw errors because they are not supposed to
        /// have validation of parameters, but if they do an unexpected error and further work is expected to be
        /// done by the caller, then it is appropriate to to use this wrapper to guarantee an API-allowed exception.
        /// </summary>
        /// <param name="message">Message for thrown exception</param>
        /// <param name="callback">Method that should be called.</param>
        public TReturn FatalApiMethodInvalidOperationException<TReturn>(string message, RemotingApiMethod<TReturn> callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            // For calls expected not to fail: unexpected failures surface as
            // InvalidOperationException, while busy and lost-connection keep their own types.
            try
            {
                return callback();
            }
            catch (ApplicationBusyException ex)
            {
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                // Unlike the user-error family, no container is attached to the lost-connection
                // exception.
                throw new AddinUserException(Message.Format("{0} Either the application crashed or Workbench lost communication with it.", message), ex);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message));
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }

            return default(TReturn);
        }

        public void FatalApiMethodInvalidOperationException(string message, RemotingApiMethod callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                callback();
            }
            catch (ApplicationBusyException ex)
            {
                ThrowApplicationBusyException(message, ex.Message, ex);
            }
            catch (SocketException ex)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                throw new AddinUserException(Message.Format("{0} Either the application crashed or Workbench lost communication with it.", message), ex);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} {1}", message, ex.Message));
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }
        }
        #endregion FATAL API METHODS

        #region NO-ERROR API METHODS
        /// <summary>
        /// Swallows every exception, including busy and lost-connection, without publishing
        /// anything.
        /// </summary>
        public void NoErrorApiMethod(RemotingApiMethod callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                callback();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }
        }

        /// <summary>
        /// On any failure the result is default(TReturn), which the caller cannot tell apart from a
        /// real default result.
        /// </summary>
        public TReturn NoErrorApiMethod<TReturn>(RemotingApiMethod<TReturn> callback)
        {
            // We want to hold a reference when we're processing a call so that the Timer doesn't think
            // we're idle in the middle of a non-trivial method and pop up an error message.
            ++callOccurringReferenceCount;
            try
            {
                return callback();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (callOccurringReferenceCount > 0)
                {
                    --callOccurringReferenceCount;
                }
            }

            return default(TReturn);
        }

        /// <summary>
        /// This method is used with API methods for which we are providing a No-Error wrapper so that
        /// the framework exceptions are totally taken care of for them. If an error should occur,
        /// the method returns false.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <returns>False if an error occurred.</returns>
        public bool NoErrorApiMethodIndicateSuccess(RemotingApiMethod callback)
        {
            // Unlike the other wrappers this one does not raise the call count, so CallOccurring
            // stays false while it runs.
            bool condition = true;
            try
            {
                callback();
            }
            catch (Exception)
            {
                condition = false;
            }

            return condition;
        }
        #endregion NO-ERROR API METHODS

        #region Helper Functions

        /// <summary>
        /// Builds "message busyMessage method", using the unknown-method text when the busy
        /// exception carries no message; always throws.
        /// </summary>
        private void ThrowApplicationBusyException(string message, string currentMethod, Exception innerException)
        {
            string fullExceptionMessage;
            if (!string.IsNullOrEmpty(currentMethod))
            {
                fullExceptionMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", message, busyMessage, currentMethod);
            }
            else
            {
                fullExceptionMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", message, busyMessage, unknownBusyMethodMessage);
            }
            throw new ApplicationBusyException(fullExceptionMessage, innerException);
        }
        #endregion Helper Functions
    }
}
