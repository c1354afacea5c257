using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Rom.Communication;
using Melmedex.Rom.DataObjects;


namespace Melmedex.Rom.Commands
{
	/// <summary>
	/// Signal that a mesh request is fulfilled.
	/// </summary>
	[Command]
	public class SignalMeshRequestFulfilledCommand : ICommand
	{
		/// <summary>
		/// The request that was fulfilled, successfully or not.
		/// </summary>
		[Parameter]
		public MeshRequest Request;

		/// <summary>
		/// Executes the command using the specified pars parameters in the given context.
		/// </summary>
		/// <param name="context">Context to execute the command in.</param>
		public void Execute(IFullContext context)
		{
			// The handler is looked up by the request's SystemId, so the mesh goes to the solver
			// system that made the request. The same call is made whether the request succeeded or
			// failed, so the handler must check the outcome itself.
			SolverSystemHandlerDataObject
				.GetSolverSystemHandler(context, Request.SystemId)
				.OnNewMesh(context, Request);
		}
	}
}
