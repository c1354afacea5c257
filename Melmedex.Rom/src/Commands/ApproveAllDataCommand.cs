using Melmedex.Core.Commands;

using Melmedex.Rom.DataObjects;


namespace Melmedex.Rom.Commands
{
	/// <summary>
	/// Approve the data of every registered solver system as still valid after a non-parametric change.
	/// </summary>
	[Command]
	public class ApproveAllDataCommand : ICommand
	{
		/// <summary>
		/// Executes the command in the given context.
		/// </summary>
		/// <param name="context">Context to execute the command in.</param>
		public void Execute(IFullContext context)
		{
			foreach (var handler in SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context))
			{
				handler.ApproveNonParametricChangeAsInsignificant(context);
			}
		}
	}
}
