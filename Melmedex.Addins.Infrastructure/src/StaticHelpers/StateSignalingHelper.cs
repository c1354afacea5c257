using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
	/// <summary>
	/// Each signal is sent under a write lock on the target container, so it does not interleave
	/// with other writes to that container.
	/// </summary>
	public class StateSignalingHelper
	{
		#region STATE SIGNALING
		/// <summary>
		/// This method sends the modified signal for the given container and is therewith causing the containers state to turn into modified.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the modified signal will be sent.</param>
		public static void SignalModified(IFullContext context, DataContainerReference Container)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalModified(Container);
			}
		}

		/// <summary>
		/// This method sends the modified signal for the given container and is therewith causing the containers state to turn into modified.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the modified signal will be sent.</param>
		/// <param name="changeType">The type of change the signal will be send for.</param>
		public static void SignalModified(IFullContext context, DataContainerReference Container, SpecUsage changeType)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalModified(Container, changeType);
			}
		}

		/// <summary>
		/// This method sends the refreshed signal for the given container and is therewith causing the containers state to turn into imported.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the refreshed signal will be sent.</param>
		public static void SignalRefreshed(IFullContext context, DataContainerReference Container)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalRefreshed(Container);
			}
		}

		/// <summary>
		/// This method sends the refreshed signal for the given container and is therewith causing the containers state to turn into imported.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the refreshed signal will be sent to.</param>
		/// <param name="refreshedContainers">The containers that have been refreshed.</param>
		public static void SignalRefreshed(IFullContext context, DataContainerReference Container, IEnumerable<DataContainerReference> refreshedContainers)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalRefreshed(Container, refreshedContainers);
			}
		}

		/// <summary>
		/// This method sends the outputupdated signal for the given container and is therewith causing the containers state to turn into updated.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the outputupdated signal will be sent to.</param>
		public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalOutputsGenerated(Container);
			}
		}

		/// <summary>
		/// This method sends the outputupdated signal for the given container and is therewith causing the containers state to turn into updated.
		/// The signal only relates to the specified parameter.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the outputupdated signal will be sent to.</param>
		/// <param name="DataTransferType">The datatransfertype which is resonsible for the generation of the output.</param>
		public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, string DataTransferType)
		{
			// A single transfer type is wrapped in a list so that the partial-generation signal is
			// used, not the full SignalOutputsGenerated.
			List<string> transferTypes = new List<string>(1);
			transferTypes.Add(DataTransferType);

			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalOutputsPartiallyGenerated(Container, transferTypes);
			}
		}

		/// <summary>
		/// This method sends the outputupdated signal for the given container and is therewith causing the containers state to turn into updated.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the outputupdated signal will be sent to.</param>
		/// <param name="DataTransferTypes">The datatransfertypes which are resonsible for the generation of the outputs.</param>
		public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, IEnumerable<string> DataTransferTypes)
		{
			using (context.ContainerWriteLock(Container))
			{
				// The partial signal is limited to the given transfer types.
				context.Project.SignalOutputsPartiallyGenerated(Container, DataTransferTypes);
			}
		}

		/// <summary>
		/// This method sends the outputreset signal for the given container and is therewith causing the containers state to turn into importet.
		/// </summary>
		/// <param name="context">The full context.</param>
		/// <param name="Container">The container where the outputreset signal will be sent to.</param>
		public static void SignalOutputsReset(IFullContext context, DataContainerReference Container)
		{
			using (context.ContainerWriteLock(Container))
			{
				context.Project.SignalOutputsReset(Container);
			}
		}

		/// <summary>
		/// This method queries and returns the state of a given container.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The container whose state will be queried.</param>
		/// <returns>The state of the given container.</returns>
		public static State GetCellState(IQueryContext context, DataContainerReference container)
		{
			// Unlike the other queries, this one is called without the context; the state is read
			// from the container's master component.
			DataReference psCell = GetMasterComponentForContainerQuery.InvokeAndWait(container);
			return GetComponentStateQuery.InvokeAndWait(context, psCell).State;
		}
		#endregion
	}
}
