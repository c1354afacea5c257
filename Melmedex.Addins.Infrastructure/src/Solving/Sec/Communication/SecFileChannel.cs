namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System;
	using System.IO;
	using System.Threading;

	using Infrastructure.Solving.Inquiring;
	using Infrastructure.Solving.Interfaces;
	using Infrastructure.Utilities;

	using Melmedex.Utilities;

	/// <summary>
	/// Implements the file based communications transport for addins ( usually transport will
	/// be SEC ). The underlying mechanism for transport is the SEC file mechanism.
	/// </summary>
	public class SecFileChannel : MessageThreadedChannelBase, 
		IBufferedPacketReaderCallbacks, 
		IRequireChannelHookForRsm, 
		IInquireJobFiles
	{
		/// <summary>
		/// The communication package file name.
		/// </summary>
		internal const string CommunicationPackageFileName = "SecCommPackage.sec";

		/// <summary>
		/// Which tag is inquired for depends on GeneralUtilities.IsDevelopmentEnvironment; see
		/// CommunicationFileSpecialTag.
		/// </summary>
		private const string CommunicationFileSpecialTagDevelopment = "SecCommunicationPackage";
		private const string CommunicationFileSpecialTagUser = "__SecCommunicationPackage";

		private readonly BufferedPacketReader packetReader;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecFileChannel"/> class.
		/// The channel manages and responds to inquiries for the presence of a SEC file within
		/// a working directory. The name of the SEC file is defaulted.
		/// </summary>
		/// <param name="workingDirectory">The working directory.</param>
		public SecFileChannel(string workingDirectory)
			: this(workingDirectory, CommunicationPackageFileName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecFileChannel"/> class. 
		/// The channel manages and responds to inquiries for the presence of a SEC file within
		/// a working directory. The name of the SEC file manages in this case is defaulted.
		/// </summary>
		/// <param name="workingDirectory">The working directory.</param>
		/// <param name="channelHook">The channel hook.</param>
		public SecFileChannel(string workingDirectory, IMessageThreadedChannelHook channelHook) : 
			this(workingDirectory, CommunicationPackageFileName, channelHook)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecFileChannel"/> class. The channel
		/// manages and responds to inquiries for the presence of a SEC file with the working directory.
		/// The name of the SEC file is determined by the user, and the channel hook is NULL.
		/// </summary>
		/// <param name="workingDirectory">The working directory.</param>
		/// <param name="packageFileName">The package file name.</param>
		protected SecFileChannel(string workingDirectory, string packageFileName) 
			: this(workingDirectory, packageFileName, null)
		{
		}

		/// <summary>
		/// Serialises a background read of the package with WaitForPendingFileCopiesToComplete, so
		/// the stop flag is never set halfway through a read.
		/// </summary>
		private readonly object packageReadLock = new object();

		private readonly ShouldOpenPackageInformation openPackageInfo;
		private readonly SmartInquireRateCalculator inquireRateCalculator;

		/// <summary>
		/// Open only inside DoReadStream and null between reads, so the package file is not held
		/// open between background passes.
		/// </summary>
		private FileStream stream;
		/// <summary>
		/// Byte offset where the previous read stopped. Each read resumes here so packets already
		/// processed are not read again.
		/// </summary>
		private long lastReadLocation;
		private bool disposed;
		/// <summary>
		/// Both events stay null until RsmHookIsSet runs. Without the hook, ShouldOpenPackage falls
		/// through to the file comparison only.
		/// </summary>
		private ManualResetEvent readyToRefresh;
		private ManualResetEvent doNotReadPackage;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SecFileChannel"/> class. The channel
		/// manages and responds to inquiries for a SEC file within the working directory.
		/// The name of the file is determined by packageFileName, and channelHook is specified by the user.
		/// </summary>
		/// <param name="workingDirectory">The working directory.</param>
		/// <param name="packageFileName">The package file name.</param>
		/// <param name="channelHook">The channel hook.</param>
		protected SecFileChannel(string workingDirectory, string packageFileName, IMessageThreadedChannelHook channelHook) : 
			base(workingDirectory, channelHook)
		{
			if (string.IsNullOrEmpty(workingDirectory))
			{
				throw new ArgumentNullException("workingDirectory");
			}

			if (string.IsNullOrEmpty(packageFileName))
			{
				throw new ArgumentNullException("packageFileName");
			}

			this.openPackageInfo = new ShouldOpenPackageInformation
			                       {
				                       FullPackageFilePath = Path.Combine(workingDirectory, packageFileName)
			                       };

			this.packetReader = new BufferedPacketReader(this);

			this.inquireRateCalculator = new SmartInquireRateCalculator();
		}

		#region IProcessor

		/// <summary>
		/// Gets the Inquire tags for which to inquire, as supplied by this processor.
		/// </summary>
		public System.Collections.Generic.IEnumerable<string> InquireTags
		{
			get { return ListOperations.Create(new[] { CommunicationFileSpecialTag }); }
		}

		/// <summary>
		/// Gets the frequency, in seconds, at which to Inquire ( and process ) the corresponding
		/// files for the processor of this instance ( the processor implemented by this instance )
		/// </summary>
		public int InquireFrequency
		{
			get
			{
				return this.inquireRateCalculator.SmartPollFrequency;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets a value indicating whether PerformInquiring.
		/// </summary>
		public bool PerformInquiring
		{
			get
			{
				if (this.readyToRefresh == null)
				{
					throw new InvalidOperationException("Expected readyToRefresh to be non-null");
				}

				// Non-blocking check. It is signalled when no package change is waiting, and
				// InquireDownloadComplete resets it when a download lands.
				return this.readyToRefresh.WaitOne(0);
			}
		}

		internal static string CommunicationFileSpecialTag
		{
			get
			{
				return GeneralUtilities.IsDevelopmentEnvironment ? 
					CommunicationFileSpecialTagDevelopment : 
					CommunicationFileSpecialTagUser;
			}
		}
		#endregion

		#region MessageThreadedChannelBase
		/// <summary>
		/// Gets a value indicating whether CanStart.
		/// </summary>
		protected override bool CanStart
		{
			get
			{
				return File.Exists(this.openPackageInfo.FullPackageFilePath);
			}
		}

		/// <summary>
		/// Gets StartTimeCount.
		/// The StartTimeCount is here to handle the potential issue that SEC begins the process
		/// of deleting and recreating SecCommPackage.sec file.  If the channel should start during
		/// this time, it might fail to open the file.  As a result, the channel will wait StartTimeCount
		/// initial background events before attempting to connect.
		/// </summary>
		protected override int StartTimeCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets a value indicating whether IsRsmHookInUse.
		/// </summary>
		protected bool IsRsmHookInUse
		{
			get
			{
				return this.doNotReadPackage != null;
			}
		}
		#endregion

		#region IBufferedPacketReaderCallbacks

		/// <summary>
		/// Checks whether we reach the end of stream.
		/// </summary>
		/// <returns>
		/// A boolean indicating if end of the current file stream is reached.
		/// </returns>
		public bool EndOfStream()
		{
			if (stream == null)
			{
				// Unlike ShouldRead, a missing stream is an error here; the packet reader is only
				// expected to call this while DoReadStream holds the stream open.
				throw new InvalidOperationException("This method should not be called when there is no stream object");
			}

			return stream.Position == stream.Length;
		}

		/// <summary>
		/// Checks whether we have an active file stream.
		/// </summary>
		/// <returns>
		/// A boolean indicating if we have an open file stream to read from.
		/// </returns>
		public bool ShouldRead()
		{
			// if stream is not set, we need to read the stream again for new data.
			// if we have reached the end of stream and the packet is completely read, we should stop.
			if (stream == null)
			{
				// A null stream means no read is in progress, so the packet reader is told to stop
				// rather than failing.
				return false;
			}

			return stream.Position != stream.Length;
		}

		/// <summary>
		/// Reads off Length elements into the given buffer.
		/// </summary>
		/// <param name="buffer">
		/// The buffer to read into.
		/// </param>
		/// <param name="offset">
		/// Where to start reading.
		/// </param>
		/// <param name="count">
		/// The number of elements to read.
		/// </param>
		/// <returns>
		/// The number of bytes read.
		/// </returns>
		public int ReadStream(byte[] buffer, int offset, int count)
		{
			// Valid only while DoReadStream holds the stream open; the stream is null at any other
			// time.
			return stream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Processes a complete packet containing kvp string to process a particular command.
		/// </summary>
		/// <param name="packet">
		/// The packet to process.
		/// </param>
		public void ProcessCompletePacket(string packet)
		{
			var inputKeyValueItem = SecCommunicationClient.GetSplitPacket(packet);
			// The packet is split into a key and a value, which ProcessPacket uses to dispatch the
			// command.
			ProcessPacket(inputKeyValueItem.Key, inputKeyValueItem.Value);
		}
		#endregion

		#region IRequireChannelHookForRsm

		/// <summary>
		/// Notification that the channel hook has been set.
		/// </summary>
		public void RsmHookIsSet()
		{
			// Created signalled, meaning no change is pending; the not-signalled stop flag allows
			// reads. From here on IsRsmHookInUse is true.
			this.readyToRefresh = new ManualResetEvent(true);
			this.doNotReadPackage = new ManualResetEvent(false);
		}
		#endregion

		#region IInquireJobFiles
		
		/// <summary>
		/// Method that gets called after completion of the Inquired job files that this object
		/// is supposed to process.
		/// </summary>
		/// <param name="eventArgs">The event arguments associated with the event.</param>
		public void InquireDownloadComplete(InquireCompletedEventArgs eventArgs)
		{
			if (File.Exists(this.openPackageInfo.FullPackageFilePath))
			{
				// This dereferences readyToRefresh directly, so it assumes RsmHookIsSet has
				// already run. Resetting makes the next background pass open the package
				// regardless of time stamp or size.
				this.readyToRefresh.Reset();
			}

			// The poll rate drops to the fastest tier when the package changed since the last
			// recorded read, and slows after repeated unchanged passes.
			this.inquireRateCalculator.ProcessDataFound(() => IsNewDataAvailable(this.openPackageInfo));
		}
		#endregion

		/// <summary>
		/// Stops further reading of the package.
		/// </summary>
		public void WaitForPendingFileCopiesToComplete()
		{
			lock (this.packageReadLock)
			{
				// Taking the lock first waits for a read in progress to finish. Once set,
				// ShouldOpenPackage returns false on every later pass; nothing here resets it, and
				// only RsmHookIsSet replaces it.
				this.doNotReadPackage.Set();
			}
		}

		/// <summary>
		/// Checks whether we should open the package and read some stuff from it.
		/// </summary>
		/// <param name="shouldOpenPackageInformation">The shouldOpenPackageInformation.</param>
		/// <param name="readyToRefresh">The readyToRefresh.</param>
		/// <param name="doNotReadPackage">The doNotReadPackage.</param>
		/// <returns>A value indicating whether we should open the package again and perform a one time read of it.</returns>
		internal static bool ShouldOpenPackage(
			ShouldOpenPackageInformation shouldOpenPackageInformation, 
			ManualResetEvent readyToRefresh, 
			ManualResetEvent doNotReadPackage)
		{
			// The stop flag wins over every other reason to read, including a pending refresh.
			if (doNotReadPackage != null && doNotReadPackage.WaitOne(0))
			{
				return false;
			}

			// IsRsmHookIsInUse only sets readyToRefresh and reset the flag when we detect
			// the package file has been modified.
			if (readyToRefresh != null && !readyToRefresh.WaitOne(0))
			{
				// A download was reported since the last read, so the package is read without
				// comparing time stamp or size.
				return true;
			}

			return IsNewDataAvailable(shouldOpenPackageInformation);
		}

		internal static bool IsNewDataAvailable(ShouldOpenPackageInformation shouldOpenPackageInformation)
		{
			if (!File.Exists(shouldOpenPackageInformation.FullPackageFilePath))
			{
				return false;
			}

			// MinValue marks "never read", as set by RealStart and by the default constructors.
			if (shouldOpenPackageInformation.ModifiedTimeStampAtLastRead == DateTime.MinValue)
			{
				return true;
			}

			// Compared in UTC, matching what SetReadFlags records.
			if (File.GetLastWriteTimeUtc(shouldOpenPackageInformation.FullPackageFilePath) >
			    shouldOpenPackageInformation.ModifiedTimeStampAtLastRead)
			{
				return true;
			}

			// A size check as well as the time stamp catches appends that leave the write time
			// unchanged. LastFileSize of long.MinValue makes any existing file count as larger.
			if (new FileInfo(shouldOpenPackageInformation.FullPackageFilePath).Length >
			    shouldOpenPackageInformation.LastFileSize)
			{
				return true;
			}
			return false;
		}

		#region MessageThreadedChannelBase

		/// <summary>
		/// Implementation for StopCommunication
		/// </summary>
		protected override void RealStopCommunication()
		{
		}

		/// <summary>
		/// Implementation for Start
		/// </summary>
		/// <returns>A value indicating whether the channel started up successfully.</returns>
		protected override bool RealStart()
		{
			// Reading starts again from offset zero with the "never read" markers, so the first
			// background pass reads the whole package.
			if (File.Exists(this.openPackageInfo.FullPackageFilePath))
			{
				// The header section is not read here: reading it could pick up a partially
				// written output, so reading starts at the beginning of the package and the
				// time stamp and size of the last read are reset.
				this.lastReadLocation = 0;
				this.openPackageInfo.ModifiedTimeStampAtLastRead = DateTime.MinValue;
				this.openPackageInfo.LastFileSize = long.MinValue;
				return true;
			}

			// Without the package file the channel reports that it did not start.
			return false;
		}

		/// <summary>
		/// Implementation for PerformMandatoryCleanUp
		/// </summary>
		protected override void PerformMandatoryCleanUp()
		{
			// The remaining packets are read before the file is deleted; deleting first would lose
			// whatever was written after the last background pass.
			this.DoReadStream(true);

			if (File.Exists(this.openPackageInfo.FullPackageFilePath))
			{
				File.Delete(this.openPackageInfo.FullPackageFilePath);
			}
		}

		/// <summary>
		/// Called from within the scope of a lock.  Performs the underlying work for background work.
		/// </summary>
		protected override void DoBackgroundWork()
		{
			lock (this.packageReadLock)
			{
				if (ShouldOpenPackage(this.openPackageInfo, this.readyToRefresh, this.doNotReadPackage))
				{
					// Reading comes before SetReadFlags, so the recorded time stamp and size
					// describe the file as just consumed.
					this.DoReadStream(true);

					this.SetReadFlags();
				}
			}
		}

		/// <summary>
		/// Dispose routine
		/// </summary>
		/// <param name="disposing">
		/// True if this is from disposing
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && !this.disposed)
			{
				if (this.stream != null)
				{
					this.stream.Dispose();

					if (this.readyToRefresh != null)
					{
						this.readyToRefresh.Close();
						this.readyToRefresh = null;
					}

					if (this.doNotReadPackage != null)
					{
						this.doNotReadPackage.Close();
						this.doNotReadPackage = null;
					}
				}
			}

			// Set even when disposing is false, so a later Dispose(true) skips the stream and
			// event cleanup.
			this.disposed = true;
			base.Dispose(disposing);
		}
		#endregion

		#region Read Stream
		private bool ResumePackageStream()
		{
			if (!File.Exists(this.openPackageInfo.FullPackageFilePath))
			{
				return false;
			}

			try
			{
				// FileShare.ReadWrite lets the writer keep appending to the package while it is
				// open for reading.
				this.stream = new FileStream(
					this.openPackageInfo.FullPackageFilePath, 
					FileMode.Open, 
					FileAccess.Read, 
					FileShare.ReadWrite);

				this.stream.Seek(this.lastReadLocation, SeekOrigin.Begin);
			}
			catch (IOException ex)
			{
				GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment(ex);
				// The read is skipped and lastReadLocation is left unchanged.
				return false;
			}

			return true;
		}

		private void DoReadStream(bool readToEndOfStream)
		{
			if (this.ResumePackageStream())
			{
				if (readToEndOfStream)
				{
					// Every caller in this class passes true.
					this.packetReader.ReadToEndOfStream();
				}
				else
				{
					this.packetReader.ReadStream();
				}

				// Records the position and releases the file after each read, so the next read
				// resumes at the same byte.
				this.PausePackageStream();
			}
		}

		private void SetReadFlags()
		{
			if (this.readyToRefresh != null)
			{
				// Clears the pending refresh that InquireDownloadComplete raised.
				this.readyToRefresh.Set();
			}

			this.openPackageInfo.ModifiedTimeStampAtLastRead = File.GetLastWriteTimeUtc(this.openPackageInfo.FullPackageFilePath);
			this.openPackageInfo.LastFileSize = new FileInfo(this.openPackageInfo.FullPackageFilePath).Length;
		}

		private void PausePackageStream()
		{
			// Must be taken before Close, because Position cannot be read from a closed stream.
			this.lastReadLocation = this.stream.Position;
			this.stream.Close();
			this.stream.Dispose();
			this.stream = null;
		}
		#endregion
	}
}
