using System;
using System.IO;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Inquiring;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Utilities;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	/// <summary>
	/// Implements <see cref="MessageThreadedChannelBase"/> for communication based on sockets.
    /// All connections to SEC are implemented using this channel.
	/// </summary>
    public class SecSocketChannel: MessageThreadedChannelBase, IBufferedPacketReaderCallbacks,
        IRequireChannelHookForRsm, IInquireJobFiles
	{
		#region Constants

		internal const string ServerConfigurationFileName = "ServerConfigFile.conf";
        private const string ServerConfigurationFileSpecialTagDevelopment = "SecServerConfig";
        private const string ServerConfigurationFileSpecialTagUser = "__SecServerConfig";
        private const int DefaultConnectionTimeout = 5;

		#endregion

		#region Input Members

		/// <summary>
		/// Object to obtain packets from a buffered stream.
		/// </summary>
        private readonly BufferedPacketReader packetReader;

        /// <summary>
        /// SecCommunicationClient object for communication.
        /// </summary>
        private readonly SecCommunicationClient commClient;
        
        #endregion

        #region Output Members

        /// <summary>
        /// Event to signal when socket-server configuration file is available for inquire.
        /// </summary>
        private ManualResetEvent configFileAvailableForRead;

        /// <summary>
        /// Event to signal that consumption of server configuration file should halt.
        /// This can occur for instance when cancellation of a solution request arrives.
        /// </summary>
        private ManualResetEvent doNotReadConfigFile;

        private bool disposed = false;

        #endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SecSocketChannel"/> class.
		/// </summary>
		/// <param name="workingDirectory">Working directory.</param>
        /// <remarks>Required for serialization.</remarks>
        public SecSocketChannel(string workingDirectory)
            : this(workingDirectory, null)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SecSocketChannel"/> class.
        /// </summary>
        /// <param name="workingDirectory">Working directory.</param>
        /// <param name="directProgressConnectionCallback">The direct progress connection callback.</param>
        public SecSocketChannel(string workingDirectory,
            IDirectProgressConnectionCallback directProgressConnectionCallback)
            : this(workingDirectory, null, directProgressConnectionCallback)
        {
        }

        /// <summary>
        /// Guards both events against RealStart, so that setting a signal and testing it do not
        /// interleave.
        /// </summary>
        private readonly object configFileReadLock = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="SecSocketChannel"/> class.
		/// </summary>
		/// <param name="workingDirectory">Working directory.</param>
        /// <param name="channelHook">Channel hook object.</param>
        /// <param name="directProgressConnectionCallback">The direct progress connection callback.</param>
        public SecSocketChannel(string workingDirectory, IMessageThreadedChannelHook channelHook,
            IDirectProgressConnectionCallback directProgressConnectionCallback)
            : base(workingDirectory, channelHook)
		{
            commClient = new SecCommunicationClient(directProgressConnectionCallback);
            // The reader calls back into this channel through ShouldRead, ReadStream and
            // ProcessCompletePacket.
            packetReader = new BufferedPacketReader(this);
		}

		#endregion

		#region IInquireJobFiles interface implementation

		/// <summary>
		/// Gets a collection of strings that reference tags (ids) to files that shall be inquired. 
		/// </summary>
		/// <value>A collection of strings that reference tags (ids) to files.</value>
        public IEnumerable<string> InquireTags
		{
            // A single tag, chosen by environment, names the file the job polling should fetch.
            get { return ListOperations.Create(ServerConfigurationFileSpecialTag); }
        }

		/// <summary>
        /// Gets a value indicating whether the implementer of this interface should perform inquiring
        /// at the this moment.
		/// </summary>
		/// <value><c>true</c> if this instance should perform inquiring; otherwise, <c>false</c>.</value>
        public bool PerformInquiring
        {
            // Polling for the configuration file is needed only until the channel has started.
            // After that the inquirer stops asking.
            get { return !IsStarted; }
        }

		/// <summary>
		/// Gets the frequency for performing inquire operations in seconds.
		/// </summary>
		/// <value>The inquire frequency.</value>
		public int InquireFrequency
		{
            // The inquirer polls for the configuration file every 10 seconds.
            get { return 10; }
		}

		/// <summary>
		/// Gets the special inquire tag.
		/// </summary>
		/// <value>The special inquire tag.</value>
        internal static string ServerConfigurationFileSpecialTag
        {
            get
            {
                if (GeneralUtilities.IsDevelopmentEnvironment)
                {
                    return ServerConfigurationFileSpecialTagDevelopment;
                }
                return ServerConfigurationFileSpecialTagUser;
            }
        }

		#endregion

		#region MessageThreadedChannelBase overrides

		/// <summary>
		/// Determines whether the channel can start communication in its own thread.
		/// </summary>
        /// <remarks>This applies only for the first time the channel attempts to start.</remarks>
		/// <value>
		/// 	<c>true</c> if the channel can start communitation; otherwise, <c>false</c>.
		/// </value>
        protected override bool CanStart
        {
            get
            {
                // The events exist only after RsmHookIsSet. Without them, the file on disk is the
                // only condition. With them, the download must have been signalled and no
                // cancellation seen. WaitOne(0) only tests the state and never blocks.
                if (configFileAvailableForRead != null && !configFileAvailableForRead.WaitOne(0))	// do not read...
                {
                    return false;
                }
                if (doNotReadConfigFile != null && doNotReadConfigFile.WaitOne(0))					// ... and do not read.
                {
                    return false;
                }
                // After PerformMandatoryCleanUp deletes the file, this stays false until a new
                // file is written.
                return File.Exists(Path.Combine(WorkingDirectory, ServerConfigurationFileName));	
            }
        }

		/// <summary>
		/// Gets the amount of time to wait for the channel to start.
		/// </summary>
        protected override int StartTimeCount                       
        {
            get { return DefaultConnectionTimeout; }
        }
        
        /// <summary>
		/// Determines whether the end of the message stream has been reached.
		/// </summary>
		/// <returns>
		/// True if the end of the stream has been reached, false otherwise.
		/// </returns>
        /// <remarks>Not implemented in these channels.</remarks>
        public bool EndOfStream()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Determines whether stream has data to read.
		/// </summary>
		/// <returns>
		/// True if data is available for reading, false otherwise.
		/// </returns>
		public bool ShouldRead()
		{
            // IsStarted is checked first, so commClient is only peeked once a connection has been
            // made from the file.
            return IsStarted && commClient.Peek();
		}

		/// <summary>
		/// Retrieves the specified number of bytes from the stream and writes them to the specified buffer.
		/// </summary>
		/// <param name="buffer">The byte array to write to.</param>
		/// <param name="offset">The offset in the destination buffer to begin writing at.</param>
		/// <param name="count">The number of bytes to read.</param>
		/// <returns>
		/// The number of bytes actually read from the stream.
		/// </returns>
        public int ReadStream(byte[] buffer, int offset, int count)
		{
			// try to retrieve messages (if there are any) from the communication client
            return commClient.GetMessages(buffer, offset, count);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Method to process complete packet from packet reader.
		/// </summary>
		/// <param name="packet">Packet to process.</param>
        public void ProcessCompletePacket(string packet)
		{
            // The packet is split into a key and a value, which ProcessPacket takes as two
            // separate arguments.
            KeyValuePair<string, string> splitPacket = SecCommunicationClient.GetSplitPacket(packet);
            ProcessPacket(splitPacket.Key, splitPacket.Value);
		}

        /// <summary>
        /// Notification that channel is being assigned to either directly or deferred RSM handling.
        /// </summary>
        public void RsmHookIsSet()
        {
            // Both events start unsignalled, so once the RSM hook is set the channel cannot start
            // until InquireDownloadComplete runs, even if a file is already on disk. Calling this
            // again replaces the events with fresh unsignalled ones.
            configFileAvailableForRead = new ManualResetEvent(false);
            doNotReadConfigFile = new ManualResetEvent(false);
        }

		/// <summary>
        /// Notification that inquiring is completed by the channel.
		/// </summary>
		/// <param name="eventArgs">The event containing the result of the communication.</param>
        public void InquireDownloadComplete(InquireCompletedEventArgs eventArgs)
        {
            // Relies on RsmHookIsSet having created the event. The lock keeps the signal from
            // landing while RealStart is checking the events.
            lock (configFileReadLock)
            {
                configFileAvailableForRead.Set();
            }
        }

		/// <summary>
        /// Notification from RSM to wait for any pending copies of result files, since 
		/// solution has to be cancelled.
		/// </summary>
        public void WaitForPendingFileCopiesToComplete()
        {
            lock (configFileReadLock)
            {
                // Once set, this event is never reset here, so both CanStart and RealStart refuse
                // to start for the rest of this instance's life.
                doNotReadConfigFile.Set();	// do not read file any longer
            }
        }
		#endregion

		#region Internal Methods

		/// <summary>
		/// Stops communication in the real sense - this is specific to each implementation
        /// of the <see cref="MessageThreadedChannelBase"/> class.
		/// </summary>
        protected override void RealStopCommunication()
        {
            commClient.Stop();
        }

		/// <summary>
		/// Major cleanup event. It get executed after after messaging  
		/// thread has been sucessfully started. It is recommended
		/// to derive from this class and override this method only, 
		/// as this method is wrapped into try/catch/finally block.
		/// </summary>
        /// <remarks>
        /// It deletes the configuration file.
        /// </remarks>
        protected override void PerformMandatoryCleanUp()
        {
            string serverConfigFileName = Path.Combine(WorkingDirectory, ServerConfigurationFileName);
            if (File.Exists(serverConfigFileName))
            {
                // Removing the file stops CanStart from reporting a stale configuration on a later
                // attempt. The existence check avoids an attempt to delete a missing file.
                File.Delete(serverConfigFileName);
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <param name="disposing">Specifies whether resources should be released or disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag keeps a second call from disposing commClient and closing the
            // events again.
            if (disposing && !disposed)
            {
                if (commClient != null)
                {
                    commClient.Dispose();
                }
                if (configFileAvailableForRead != null)
                {
                    configFileAvailableForRead.Close();
                    // Nulling the events makes the null checks in CanStart and RealStart skip
                    // them, instead of touching closed handles.
                    configFileAvailableForRead = null;
                }
                if (doNotReadConfigFile != null)
                {
                    doNotReadConfigFile.Close();
                    doNotReadConfigFile = null;
                }
            }
            disposed = true;
            // The base class is always disposed, whatever the flags are.
            base.Dispose(disposing);
        }

        #endregion

        #region Additional methods

        /// <summary>
        /// A specific and internal start method.
		/// </summary>
        /// <remarks>Attempts to start communication using configuration file.</remarks>
        /// <returns> True if communication started successfully, false otherwise.</returns>
        protected override bool RealStart()
        {
            // Both checks and the start run under configFileReadLock, so a cancellation or a
            // finished download cannot slip in between the checks and StartWithFile. Cancellation
            // is tested first and wins even when the file has already been downloaded.
            lock (configFileReadLock)
            {
                if (doNotReadConfigFile != null && doNotReadConfigFile.WaitOne(0))						// if do not read the file...
                {
                    return false;																		
                }
                if (configFileAvailableForRead != null && !configFileAvailableForRead.WaitOne(0))		// if the file is not downloaded
                {
                    return false;
                }
                if (commClient.StartWithFile(Path.Combine(WorkingDirectory, ServerConfigurationFileName)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the given message to SEC server.
        /// </summary>
        /// <param name="message">Message to be sent.</param>
        /// <returns>true if successful; false otherwise</returns>
        /// <remarks>This is intended to be called by the client channel and not the remote (but works in either case).</remarks>
        protected bool SendMessage(string message)
        {
            return commClient.SendMessage(message);
        }

        /// <summary>
        /// Do one step in the work loop.
        /// </summary>
        protected override void DoBackgroundWork()
        {
            // Each step of the work loop reads whatever the stream has ready and hands each
            // complete packet to ProcessCompletePacket.
            packetReader.ReadStream();
        }
        
        #endregion
	}
}
