namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// Registers the packet handlers every channel has, before those of the add-in.
	/// </summary>
	internal static class SecCommunicationHandlers
	{
		internal static void RegisterInternalCommunicationHandlers(SecCommunicationChannelBase channel, DataContainerReference containerReference)
		{
			if (channel == null)
			{
				throw new System.ArgumentNullException("channel");
			}

			SecFileAppendingTool.RegisterDelegate(channel);
		}
	}
}
