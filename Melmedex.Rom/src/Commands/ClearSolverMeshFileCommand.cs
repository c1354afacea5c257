using System;

using Melmedex.Core.Commands;

using Melmedex.Rom.DataObjects;


namespace Melmedex.Rom.Commands
{
	/// <summary>
	/// Unregister the mesh file and the processed mesh file of a solver system.
	/// </summary>
	[Command]
	public class ClearSolverMeshFileCommand : ICommand
	{
		/// <summary>
		/// System identifier
		/// </summary>
		[Parameter]
		public string SolverSystemId;

		/// <summary>
		/// Executes the command in the given context.
		/// </summary>
		/// <param name="context">Context to execute the command in.</param>
		public void Execute(IFullContext context)
		{
			var handler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
			if (handler == null)
			{
				throw new ArgumentException("The solver system is not registered as a ROM solver system.", "SolverSystemId");
			}

			handler.ClearSolverMesh(context);
		}
	}
}
