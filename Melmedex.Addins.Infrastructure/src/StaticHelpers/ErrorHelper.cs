using System;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// Helper methods associated with the framework reporting functionality and for publishing error messages.
    /// </summary>
    public static class ErrorHelper
    {
        #region Vars

        /// <summary>
        /// Name of the BatchMode Application Information Event
        /// </summary>
        public const string BatchModeApplicationInfoEventName = @"BatchModeApplicationInformation";

        /// <summary>
        /// Name of the BatchMode Application Warning Event
        /// </summary>
        public const string BatchModeApplicationWarningEventName = @"BatchModeApplicationWarning";

        /// <summary>
        /// Name of the BatchMode Application Error Event
        /// </summary>
        public const string BatchModeApplicationErrorEventName = @"BatchModeApplicationError";
        
        #endregion Vars

        #region Exception Methods

        /// <summary>
        /// Publishes an exception event with the given message
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        /// <param name="exceptionForMessage">The exception to publish.</param>
        public static void PublishExceptionMessage(string message, Exception exceptionForMessage)
        {
            // Event name and source are passed as null here. The message helpers below substitute
            // empty strings instead.
            EventManager.FrameworkInstance.PublishAndWait(
                new StandardExceptionEvent(
                    MessageType.Error,
                    exceptionForMessage,
                    message,
                    null,
                    null));
        }

        #endregion
        #region Error Methods

        /// <summary>
        /// Publishes an error message.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        public static void PublishErrorMessage(string message)
        {
            // PublishMessage turns a null event name and source into empty strings, so this is the
            // same as passing "" for both.
            PublishErrorMessage(message, null, null);
        }

        /// <summary>
        /// Publishes an error message from a event name and source.
        /// This is to mimic the .Net Class StandardErrorEvent.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        /// <param name="eventName">The name of the event that caused this message.</param>
        /// <param name="eventSource">The source of the event that caused the message.</param>
        public static void PublishErrorMessage(string message, string eventName, string eventSource)
        {
            // The error, warning and info families differ only in the MessageType they pass. The
            // remaining event arguments are fixed inside PublishMessage.
            PublishMessage(MessageType.Error, message, eventName, eventSource);
        }

        #endregion
        #region Warning Methods

        /// <summary>
        /// Publishes a warning message.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        public static void PublishWarningMessage(string message)
        {
            PublishWarningMessage(message, null, null);
        }

        /// <summary>
        /// Publishes a warning message from a event name and source.
        /// This is to mimic the .Net Class StandardWarningEvent.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        /// <param name="eventName">The name of the event that caused this message.</param>
        /// <param name="eventSource">The source of the event that caused the message.</param>
        public static void PublishWarningMessage(string message, string eventName, string eventSource)
        {
            PublishMessage(MessageType.Warning, message, eventName, eventSource);
        }

        #endregion
        #region Information Methods

        /// <summary>
        /// Publishes an information message.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        public static void PublishInfoMessage(string message)
        {
            PublishInfoMessage(message, null, null);
        }

        /// <summary>
        /// Publishes an information message from a event name and source.
        /// This is to mimic the .Net Class StandardInformationEvent.
        /// </summary>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        /// <param name="eventName">The name of the event that caused this message.</param>
        /// <param name="eventSource">The source of the event that caused the message.</param>
        public static void PublishInfoMessage(string message, string eventName, string eventSource)
        {
            PublishMessage(MessageType.Info, message, eventName, eventSource);
        }

        #endregion

        #region Message Publishing Methods

        /// <summary>
        /// Publish a message to the MELMEDEX Framework standard output. This method is event driven and
        /// will only write to the output events are fired with the Message event identifier.
        /// </summary>
        /// <param name="messageType">The message type that caused the event, typically Error, Warning, or OK.</param>
        /// <param name="message">The formatted message, which should be localized, to display.</param>
        /// <param name="eventName">The module and function that triggered the event.</param>
        /// <param name="eventSource">Additional information about the event.</param>
        /// <param name="container">The associated container reference</param>
        internal static void PublishMessage(
            MessageType messageType,
            string message,
            string eventName,
            string eventSource,
            DataContainerReference container)
        {
            // Also attaches the container reference to the event, and a null container is passed
            // through unchanged. The null, the empty strings and the trailing MessageType.Info are
            // the same for every message.
            EventManager.FrameworkInstance.PublishAndWait(
                new StandardMessageEvent(
                    messageType,
                    eventName ?? string.Empty,
                    eventSource ?? string.Empty,
                    message,
                    null,
                    string.Empty,
                    string.Empty,
                    MessageType.Info,
                    container));
        }

        /// <summary>
        /// Publishes a message on the framework.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventSource">The event source.</param>
        private static void PublishMessage(MessageType messageType, string message, string eventName, string eventSource)
        {
            // Builds the same event as the overload above but without a container. Only the
            // overloads that take no container use it.
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(messageType, eventName ?? string.Empty, eventSource ?? string.Empty, message, null, string.Empty, string.Empty, MessageType.Info));
        }

        #endregion

        /// <summary>
        /// The overloads that take a container go through the internal PublishMessage, so the
        /// message carries that container reference. The same null-to-empty rule applies to name
        /// and source.
        /// </summary>
        public static void PublishWarningMessage(string message, string eventName, string eventSource, DataContainerReference container)
        {
            PublishMessage(MessageType.Warning, message, eventName, eventSource, container);
        }

        /// <summary>
        /// Error variant of the container overload above.
        /// </summary>
        public static void PublishErrorMessage(string message, string eventName, string eventSource, DataContainerReference container)
        {
            PublishMessage(MessageType.Error, message, eventName, eventSource, container);
        }

        /// <summary>
        /// Information variant of the container overload above.
        /// </summary>
        public static void PublishInfoMessage(string message, string eventName, string eventSource, DataContainerReference container)
        {
            PublishMessage(MessageType.Info, message, eventName, eventSource, container);
        }
    }
}
