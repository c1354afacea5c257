using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
	/// <summary>
	/// This class is a container for a generic toolset for handling UpdateEventArgs.
	/// </summary>
	public static class UpdateEventHelper
	{
		/// <summary>
		/// Checks whether the update is a remote update or updates one or more design points.
		/// </summary>
		/// <param name="arguments">The update event arguments.</param>
		public static bool IsUpdateAllDesignPointsUpdate(UpdateEventArgs arguments)
		{
			// A remote update counts even with no design points. Otherwise a non-null, non-empty
			// design point list is required, and an empty list counts as false.
			return arguments.IsRemoteUpdate || ((arguments.DesignPointsToUpdate != null) && (arguments.DesignPointsToUpdate.Count > 0));
		}

		/// <summary>
		/// Checks whether a design point update is starting.
		/// </summary>
		/// <param name="arguments">The update event arguments.</param>
		public static bool IsUpdateAllDesignPointsUpdateStarting(UpdateEventArgs arguments)
		{
			return (arguments.ActionState == ActionState.Starting) && IsUpdateAllDesignPointsUpdate(arguments);
		}

		/// <summary>
		/// Checks whether the update is a remote project update without design points to update.
		/// </summary>
		/// <param name="arguments">The update event arguments.</param>
		public static bool IsProjectUpdateViaRsm(UpdateEventArgs arguments)
		{
			// Only a null design point list counts here. An empty list is neither this case nor
			// the design point update case.
			return arguments.IsRemoteUpdate && (arguments.DesignPointsToUpdate == null);
		}

		/// <summary>
		/// Checks whether a remote project update is starting.
		/// </summary>
		/// <param name="arguments">The update event arguments.</param>
		public static bool IsProjectUpdateViaRsmStarting(UpdateEventArgs arguments)
		{
			return (arguments.ActionState == ActionState.Starting)
				&& IsProjectUpdateViaRsm(arguments);
		}

		/// <summary>
		/// Checks whether any remote update is starting.
		/// </summary>
		/// <param name="arguments">The update event arguments.</param>
		public static bool IsFrameworkUpdateViaRsmStarting(UpdateEventArgs arguments)
		{
			// Remote updates with or without design points both match this check.
			return (arguments.ActionState == ActionState.Starting) && arguments.IsRemoteUpdate;
		}
	}
}
