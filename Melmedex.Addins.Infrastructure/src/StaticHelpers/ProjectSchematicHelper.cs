using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
	/// <summary>
	/// This class is a container for a generic toolset for querying the project schematic.
	/// </summary>
	public static class ProjectSchematicHelper
	{
		#region QUERIES
		/// <summary>
		/// This method recursively collects all the source containers of a given container that are marked as modified and returns
		/// a dictionary that contains the transfer type as key and a list containing all containers that are marked as modified for that
		/// transfer type.
		/// </summary>
		/// <param name="context">The protected context.</param>
		/// <param name="container">The downstream container.</param>
		/// <returns>All source containers of the given downstream container marked as modified mapped to their type.</returns>
		public static SourceContainerDictionary GetModifiedUpstreamContainers(IQueryContext context, DataContainerReference container)
		{

			// Arguments are checked before the query runs; because of the catch-all below, a
			// missing argument could otherwise be hidden as an empty result.
			if (context == null)
				throw new ArgumentNullException("context", "The given context is null!");
			if (container == null)
				throw new ArgumentNullException("container", "The given DataContainerReference is null!");

			Output<SourceContainerDictionary> outputDictionary = new Output<SourceContainerDictionary>();
			// Starts as an empty dictionary so that callers get "no modified sources" when the
			// query throws.
			SourceContainerDictionary result = new SourceContainerDictionary(new Dictionary<string, List<DataContainerReference>>());

			try
			{
				GetModifiedUpstreamContainersQuery.InvokeAndWait(context, container, outputDictionary);
				// The query writes its result into the output holder instead of returning it, so
				// the value is read here after the call.
				result = outputDictionary.Get();
			}
			catch (System.Exception)
			{
				//When the global container is calling this method, the query will fail, because there are no sources for this container.
				//This is suppressed, because we want the caller to show 'non of its sources has been modified' anyway.
			}

			return result;
		}

		/// <summary>
		/// This method finds and returns the cell which represents a given given data container in the ProjectSchematic.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The container to be queried.</param>
		/// <returns>The data reference to the cell in PS which is using the given container.</returns>
		public static DataReference GetProjectSchematicCell(IQueryContext context, DataContainerReference container)
		{
			if (context == null)
				throw new ArgumentNullException("context", "The given context is null!");
			if (container == null)
				throw new ArgumentNullException("container", "The given DataContainerReference is null!");

			DataContainerReference psContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
			foreach (DataReference componentDataRef in GetDataReferencesByType(context, psContainer, "Component"))
			{
				// Compares with ==, so the match depends on how DataContainerReference defines
				// equality.
				if (DataModelHelper.GetProperty<DataContainerReference>(context, componentDataRef, "DataContainer") == container)
					return componentDataRef;
			}
			return null;
		}

		/// <summary>
		/// This method returns all dataReferences stored in a container for a given type.
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="container">The container containing the dataReferences.</param>
		/// <param name="type">The type of the dataReferences to be returned.</param>
		/// <returns>An enumerable containing all found dataReferences.</returns>
		public static IEnumerable<DataReference> GetDataReferencesByType(IQueryContext context, DataContainerReference container, string type)
		{

			if (context == null)
				throw new ArgumentNullException("context", "The given context is null!");
			if (container == null)
				throw new ArgumentNullException("container", "The given DataContainerReference is null!");

			IEnumerable<DataReference> dref = null;

			// The read lock is held only while the enumerable is fetched. If it is evaluated
			// lazily, iterating it later happens outside the lock.
			using (context.ContainerReadLock(container))
			{
				dref = context.Project.GetDataReferencesByType(container, type);
			}

			return dref;
		}

		/// <summary>
		/// Checks if the addin with the given name is loaded in the current scripting instance.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="addinName">The addin name to be checked for existence.</param>
		/// <returns>True, if addin is loaded, false otherwise.</returns>
		public static bool IsAddinLoaded(IQueryContext context, string addinName)
		{
			// An add-in is counted as loaded whenever the manager returns a non-null add-in for
			// the name.
			return context.AddinManager.GetAddin(addinName) != null;
		}
		#endregion
	}
}
