namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using Melmedex.Addins.Infrastructure.Interfaces;
	using Melmedex.Addins.Infrastructure.Solving.Data;

	/// <summary>
	/// Makes the channel a solve talks to the SEC through: none when communication is off, a
	/// socket when the expert properties ask for one, otherwise the package file in the working
	/// directory.
	/// </summary>
	internal static class SecCommunicationChannelFactory
	{
		internal static SecCommunicationChannelBase NewSecCommunicationChannel(IOwnWorkingDirectory sandbox, SolverTaskSecInformation secInputInformation, ExpertProperties expertProperties)
		{
			if (!SecUtilities.EnableCommunication(expertProperties, secInputInformation))
			{
				return new SecNullChannel(sandbox.WorkingDirectory);
			}

			if (expertProperties != null && expertProperties.EnableSocketCommunication)
			{
				return new SecSocketChannel(sandbox.WorkingDirectory);
			}

			return new SecFileChannel(sandbox.WorkingDirectory);
		}
	}
}
