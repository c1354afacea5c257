namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using Infrastructure.Solving.Interfaces;

	/// <summary>
	/// A communication channel that does nothing; usually used when SEC communication is not needed.
	/// </summary>
	public class SecNullChannel : SecCommunicationChannelBase
	{
		/// <summary>
		/// Every override is empty, so the working directory is passed to the base class and used
		/// nowhere in this class.
		/// </summary>
		internal SecNullChannel(string workingDirectory) : base(workingDirectory)
		{
		}

		#region SecCommunicationChannelBase

		/// <summary>
		/// Initializes the communication
		/// </summary>
		public override void Initialize()
		{
		}

		/// <summary>
		/// Shuts down communication
		/// </summary>
		public override void Shutdown()
		{
		}

		/// <summary>
		/// Sets the communication channel hook.
		/// </summary>
		/// <param name="channelHook">
		/// The channel Hook.
		/// </param>
		protected internal override void SetChannelHook(IChannelHook channelHook)
		{
		}
		#endregion

		#region SecCommunicationChannelBase overrides

		/// <summary>
		/// RealStopCommunication implementation.
		/// </summary>
		protected override void RealStopCommunication()
		{
		}

		/// <summary>
		/// PerformMandatoryCleanUp implementation.
		/// </summary>
		protected override void PerformMandatoryCleanUp()
		{
		}

		/// <summary>
		/// Dispose routine
		/// </summary>
		/// <param name="disposing">
		/// Indication of whether disposing is occurring
		/// </param>
		protected override void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// RealStart implementation.
		/// </summary>
		/// <returns>Always true.</returns>
		protected override bool RealStart()
		{
			// Start always succeeds, so callers that need a channel get one that does nothing
			// instead of a failure.
			return true;
		}
		#endregion
	}
}
