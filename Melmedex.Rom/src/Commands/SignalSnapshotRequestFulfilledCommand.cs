using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Rom.Communication;
using Melmedex.Rom.DataObjects;


namespace Melmedex.Rom.Commands
{
	/// <summary>
	/// Signal that a snapshot request is fulfilled.
	/// </summary>
	[Command]
	public class SignalSnapshotRequestFulfilledCommand : ICommand
	{
		/// <summary>
		/// The request that was fulfilled, successfully or not.
		/// </summary>
		[Parameter]
		public SnapshotRequest Request;

		/// <summary>
		/// Executes the command using the specified pars parameters in the given context.
		/// </summary>
		/// <param name="context">Context to execute the command in.</param>
		public void Execute(IFullContext context)
		{
			// The request's SystemId picks the owning solver system's handler. Failed requests are
			// passed on here too, so OnNewSnapshot must cope with a request that produced no
			// usable snapshot.
			SolverSystemHandlerDataObject
				.GetSolverSystemHandler(context, Request.SystemId)
				.OnNewSnapshot(context, Request);
		}
	}
}
