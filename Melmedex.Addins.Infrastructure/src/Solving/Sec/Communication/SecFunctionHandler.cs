namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System;

	using Infrastructure.Solving.Interfaces;

	/// <summary>
	/// Implementes a packet handler that calls a delegate method for handling delegates.
	/// </summary>
	internal class SecFunctionHandler : ISecPacketHandler
	{
		/// <summary>
		/// Never null; the constructor rejects null, so HandlePacket always has a delegate to call.
		/// </summary>
		private readonly PacketHandlerFunction handlerFunction;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecFunctionHandler"/> class.
		/// </summary>
		/// <param name="handler">
		/// The handler.
		/// </param>
		internal SecFunctionHandler(PacketHandlerFunction handler)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}

			this.handlerFunction = handler;
		}

		/// <summary>
		/// Gets a value indicating whether Enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{ 
				// Always enabled; there is no state that turns this handler off.
				return true;
			}
		}

		/// <summary>
		/// The handle packet.
		/// </summary>
		/// <param name="message">
		/// The message.
		/// </param>
		public void HandlePacket(string message)
		{
			// The whole packet message is passed to the delegate unchanged.
			this.handlerFunction(message);
		}
	}
}
