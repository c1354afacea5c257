namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Utilities;

    /// <summary>
    /// Processor for handling a single SEC packet.
    /// </summary>
    internal class SecPacketHandler : ISecPacketHandler
    {
        /// <summary>
        /// The message type.
        /// </summary>
        private readonly MessageType messageType;

        /// <summary>
        /// The container.
        /// </summary>
        private readonly DataContainerReference container;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecPacketHandler"/> class.
		/// </summary>
		/// <param name="messageType">
		/// The message type.
		/// </param>
		/// <param name="container">
		/// The container.
		/// </param>
	    internal SecPacketHandler(MessageType messageType, DataContainerReference container)
		{
			// The message type is fixed per handler; every packet it handles is published with
			// this same type.
			this.messageType = messageType;
		    // Every message is published against this container.
		    this.container = container;
		}

		/// <summary>
		/// Gets a value indicating whether Enabled.
		/// </summary>
		public bool Enabled
		{
			// Always enabled; no state turns this handler off.
			get { return true; }
		}

		/// <summary>
		/// Handles a single SEC packet.
		/// </summary>
		/// <param name="message">
		/// The SEC packet message.
		/// </param>
		[SkipMessagesForUpdateDictionary]
		public void HandlePacket(string message)
		{
			// Each packet becomes one published message whose text is built by Message.Format from
			// the packet.
			StaticHelpers.ErrorHelper.PublishMessage(this.messageType, Message.Format(message), null, null, this.container);
		}
	}
}
