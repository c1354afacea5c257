using System;
using System.Diagnostics;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>
    /// Provide a client interface that can be used to 
    /// create the process, show it, hide it and clean it up.
    /// </summary>
    public interface IApplicationClient
    {
        /// <summary>
        /// The shown application wants to be hidden.
        /// This needs to be called in order to hide
        /// the proper window location via WinForms.
        /// </summary>
        event EventHandler<ShownApplicationWantsToHideEventArgs> ShownApplicationWantsToHide;

        /// <summary>
        /// The process has exited.  This can happen
        /// if the process exits on it's own or if
        /// the user hits the close button or alt-f4.
        /// </summary>
        event EventHandler<ProcessExitedEventArgs> ProcessExited;

        /// <summary>
        /// Call this to start the applications process.
        /// It will trigger the ProcessExited event if
        /// the process exits on on it's own or if
        /// the user hits the close button or alt-f4.
        /// </summary>
        /// <returns>A process that was started.</returns>
        Process StartProcess();

        /// <summary>
        /// Exits the misbehaved process.
        /// </summary>
        /// <param name="process">The process to exit.</param>
        void ExitProcess(Process process);

        /// <summary>
        /// Show the application.
        /// </summary>
        /// <param name="process">The process to show.</param>
        void Show(Process process, DataContainerReference containerReference, ApplicationSettings applicationSettings);

        /// <summary>
        /// Hide the application.
        /// </summary>
        void Hide(DataContainerReference containerReference, ApplicationSettings applicationSettings);


        /// <summary>
        /// Reports an exception raised while starting the process, so the client can react instead
        /// of waiting for ProcessExited.
        /// </summary>
        void StartProcessErrorOccurred(Exception errorDuringStartProcess);
    }
}
