using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
	/// <summary>
	/// This class is a container for a generic toolset for querying the hierarchy of a project.
	/// </summary>
	public abstract class ProjectHierarchyHelper
	{
		/// <summary>
		/// Returns all source containers of the given downstream container mapped to their type.
		/// If no sources are found an empty dictionary is returned.
		/// </summary>
		/// <param name="context">The protected context.</param>
		/// <param name="container">The downstream container.</param>
		/// <returns>All source containers of the given downstream container mapped to their type.</returns>
		public static SourceContainerDictionary GetSourcesForContainer(IQueryContext context, DataContainerReference container)
		{
			// The query may return null when the container has no sources, so callers always get
			// an empty dictionary instead and can enumerate or TryGetValue without a null check.
			return GetSourcesForContainerQuery.InvokeAndWait(context, container)
				?? new SourceContainerDictionary(new Dictionary<string, List<DataContainerReference>>());
		}

		/// <summary>
		/// This method returns a SystemReference object for a given SystemCellEntity container if one is
		/// present in this system
		/// </summary>
		/// <param name="cont">The data container reference to search for.</param>
		/// <param name="context">The protected context for the operation.</param>
		/// <returns>The data model reference for the matching system, or null if the container is not found in any system.</returns>
		public static DataReference GetSystemReferenceFromContainerReference(IProtectedContext context, DataContainerReference cont)
		{
			// Systems are looked up in the project schematic's static container, so this search
			// only finds systems created through the schematic.
			DataContainerReference psContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
			foreach (DataReference systemDataRef in ProjectSchematicHelper.GetDataReferencesByType(context, psContainer, "System"))
			{
				foreach (DataReference component in DataModelHelper.GetProperty<List<DataReference>>(context, systemDataRef, "Components"))
				{
					// Containers are matched by Name, not by reference equality, so two distinct
					// references with the same name count as the same container.
					if (DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer").Name == cont.Name)
						return systemDataRef;
				}
			}
			// Reached when no system lists the container among its components, including when the
			// schematic has no systems at all.
			return null;
		}

		/// <summary>
		/// This method returns the Project Schematic system data reference that contains the given data container, if there is one.
		/// </summary>
		/// <param name="container">The container in the system.</param>
		/// <param name="context">The query context.</param>
		/// <returns>The system reference that references the given container, or null if there is no such system.</returns>
		public static DataReference GetSystemReferenceFromContainer(IQueryContext context, DataContainerReference container)
		{
			// An empty id is treated like a missing one, so no system lookup is attempted with it.
			string systemId = GetSystemIdForContainer(context, container);
			if (!string.IsNullOrEmpty(systemId))
				return GetSystemReferenceFromSystemId(context, systemId);

			return null;
		}

		/// <summary>
		/// This method returns the Project Schematic system data reference for the given system ID, if there is one.
		/// </summary>
		/// <param name="systemId">The system ID.</param>
		/// <param name="context">The query context.</param>
		/// <returns>The system reference that has the given system ID, or null if there is no such system.</returns>
		public static DataReference GetSystemReferenceFromSystemId(IQueryContext context, string systemId)
		{
			DataContainerReference psContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
			// The type string is derived from the SystemEntity type rather than written as a
			// literal, unlike the "System" literal used by the component searches.
			string systemType = TypeSpecAttribute.GetTypeString(typeof(SystemEntity));

			foreach (DataReference systemDataRef in ProjectSchematicHelper.GetDataReferencesByType(context, psContainer, systemType))
			{
				// The unique system directory name serves as the system id; the first system whose
				// directory name matches is returned.
				if (DataModelHelper.GetProperty<string>(context, systemDataRef, "UniqueSystemDirectoryName") == systemId)
					return systemDataRef;
			}

			return null;
		}

		/// <summary>
		/// Retrieves the first matching data reference from a specified data container based upon the specified data object type.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">
		/// A data container reference.
		/// </param>
		/// <param name="type">The name of the data object type to search for.</param>
		/// <returns>The first found matching data reference or null if no data references match the criteria.</returns>
		public static DataReference GetDataReferenceFromContainerByType(string type, IQueryContext context, DataContainerReference container)
		{
			// Returns the first reference in whatever order the container yields them, so with
			// several matches the choice depends on that order.
			IEnumerable<DataReference> dataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
			if (ListOperations.IsEmpty(dataRefs))
				return null;
			return ListOperations.First(dataRefs);
		}

		/// <summary>
		/// This function finds the a particular DataReference of a specific Data type in a System
		/// </summary>
		/// <param name="context"> The current context, must be at least Protected </param>
		/// <param name="system"> The System DataReference which we are to search </param>
		/// <returns> The found DataReference </returns>
		public static DataReference GetDataReference(string type, IProtectedContext context, DataReference system)
		{
			// TryBind yields null when the reference is not a system, and the method then returns
			// null rather than throwing.
			SystemEntity systemEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
			if (systemEntity != null)
			{
				// Containers are searched in the order the system lists them, and the first match
				// in the first matching container wins.
				foreach (var container in systemEntity.ContainsContainers)
				{
					foreach (DataReference dataRef in ProjectSchematicHelper.GetDataReferencesByType(context, container, type))
						return dataRef;
				}
			}

			return null;
		}


		/// <summary>
		/// This function allows you to find the DataContainerReference of a certain
		/// container type that holds the given data reference
		/// </summary>
		/// <param name="containerType"> The container type to search </param>
		/// <param name="context"> The context, must be at least Full </param>
		/// <param name="dataRef"> The data reference to look for </param>
		/// <returns> The container holding the data reference </returns>
		public static DataContainerReference GetDataContainerReferenceFromDataReference(string containerType, IFullContext context, DataReference dataRef)
		{
			// Matching is by DataIdentifier, so the search covers every container of the given
			// type in the project, not just one system.
			foreach (DataContainerReference container in context.Project.GetContainersByType(containerType))
			{
				foreach (DataReference subbDataRef in context.Project.GetAllDataReferences(container))
					if (subbDataRef.DataIdentifier == dataRef.DataIdentifier)
						return container;
			}

			return null;
		}


		/// <summary>
		/// This function allows you to find the DataContainerReference associated with a certain
		/// data type
		/// </summary>
		/// <param name="context"> The context, must be at least Query </param>
		/// <param name="system"> The system Data Reference of the system we are to search </param>
		/// <param name="type"> The name of the data type that uniquely identifies the container </param>
		/// <returns> The container with that data type </returns>
		public static DataContainerReference GetDataContainerReferenceByDataObjectType(string type, IQueryContext context, DataReference system)
		{
			SystemEntity systemEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
			if (systemEntity != null)
			{
				foreach (var container in systemEntity.ContainsContainers)
				{
					// Any() stops at the first match, so only the existence of a reference of this
					// type is checked, not how many there are.
					if (ProjectSchematicHelper.GetDataReferencesByType(context, container, type).Any())
						return container;
				}
			}

			return null;
		}


		/// <summary>
		/// This function allows you to find the DataContainerReference associated with a dataobject whose name is name
		/// </summary>
		/// <param name="context"> The context, must be at least Full </param>
		/// <param name="system"> The system Data Reference of the system we are to search </param>
		/// <param name="name"> The name of the dataobject </param>
		/// <returns> The container </returns>
		public static DataContainerReference GetDataContainerReferenceByDataObjectName(string name, IFullContext context, DataReference system)
		{
			SystemEntity systemEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
			if (systemEntity != null)
			{
				foreach (DataContainerReference container in systemEntity.ContainsContainers)
				{
					foreach (DataReference dataRef in context.Project.GetAllDataReferences(container))
					{
						// The first data object whose Name matches decides the result; if several
						// containers hold objects with the same name, the earliest container in
						// the system wins.
						if (dataRef.Name == name)
							return container;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// This function allows you to find the DataContainerReference associated with a certain
		/// container type in a certain system
		/// </summary>
		/// <param name="context"> The context, must be at least Query </param>
		/// <param name="system"> The system Data Reference of the system we are to search </param>
		/// <param name="type"> The name of the container type that uniquely identifies the container </param>
		/// <returns> The container with that container type </returns>
		public static DataContainerReference
		GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
		{
			SystemEntity systemEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
			if (systemEntity != null)
			{
				foreach (var container in systemEntity.ContainsContainers)
				{
					// The container type is read from the project rather than from the reference
					// itself, and the first container of that type in the system is returned.
					if (context.Project.GetContainerType(container) == type)
						return container;
				}
			}

			return null;
		}


		/// <summary>
		/// Same search as the protected-context overload, usable from a query context; returns the
		/// first system whose components use a container with the same Name, or null.
		/// </summary>
		public static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
		{
			DataContainerReference psContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
			foreach (DataReference systemDataRef in ProjectSchematicHelper.GetDataReferencesByType(context, psContainer, "System"))
			{
				foreach (DataReference component in DataModelHelper.GetProperty<List<DataReference>>(context, systemDataRef, "Components"))
				{
					if (DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer").Name == cont.Name)
						return systemDataRef;
				}
			}
			return null;
		}


		/// <summary>
		/// Unlike the single-result overload, this collects every system that uses the container. A
		/// system is added once per matching component, so it can appear more than once; the list
		/// is empty when none match.
		/// </summary>
		public static List<DataReference> GetSystemReferencesFromContainerReference(IQueryContext context, DataContainerReference cont)
		{
			List<DataReference> systemReferences = new List<DataReference>();

			DataContainerReference psContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
			foreach (DataReference systemDataRef in ProjectSchematicHelper.GetDataReferencesByType(context, psContainer, "System"))
			{
				foreach (DataReference component in DataModelHelper.GetProperty<List<DataReference>>(context, systemDataRef, "Components"))
				{
					if (DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer").Name == cont.Name)
						systemReferences.Add(systemDataRef);
				}
			}
			return systemReferences;
		}

		/// <summary>
		/// Finds a container of the given type that belongs to the same system as
		/// containerInSystem; returns null when the system has no container of that type.
		/// </summary>
		public static DataContainerReference GetContainerFromSystem(IQueryContext context, DataContainerReference containerInSystem, string containerType)
		{
			DataContainerReference desiredReferenceContainer = null;

			// When no system uses the container there is nothing to search, so null is returned.
			DataReference systemReference = GetSystemReferenceFromContainerReference(context, containerInSystem);
			if (systemReference == null)
				return null;

			List<DataReference> systemComponents = DataModelHelper.GetProperty<List<DataReference>>(context, systemReference, "Components");
			foreach (DataReference component in systemComponents)
			{
				DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
				// The first component whose container type matches wins; later matches are
				// ignored.
				if (container.Type == containerType)
				{
					desiredReferenceContainer = container;
					break;
				}
			}
			return desiredReferenceContainer;
		}

		/// <summary>
		/// This function finds the a particular DataReference of a specific Data type in a System
		/// </summary>
		/// <param name="context"> The current context, must be at least Query </param>
		/// <param name="system"> The System DataReference which we are to search </param>
		/// <returns> The found DataReference </returns>
		public static DataReference GetDataReference(string type, IQueryContext context, DataReference system)
		{
			SystemEntity systemEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
			if (systemEntity != null)
			{
				foreach (var container in systemEntity.ContainsContainers)
				{
					foreach (DataReference dataRef in ProjectSchematicHelper.GetDataReferencesByType(context, container, type))
						return dataRef;
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the single source entity of the given type for a downstream container.
		/// Returns null if there is not exactly one source of that type.
		/// </summary>
		/// <param name="container">The downstream container to check.</param>
		/// <param name="entityType">The type of the source entity.</param>
		/// <returns>The source entity chosen for simulation on this component.</returns>
		public static DataReference GetSourceEntity(IQueryContext context, DataContainerReference container, string entityType)
		{
			List<DataContainerReference> sources;
			GetSourcesForContainer(context, container).TryGetValue(entityType, out sources);
			// Requires exactly one source container of this transfer type. Zero or several sources
			// give null so that no source is picked arbitrarily.
			if (sources == null || sources.Count == 0 || sources.Count > 1)
				return null;

			// Containers that contain more than one dataobject will be handled by the framework. We therfore only support
			// the simple case for now.
			IEnumerable<DataReference> dataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, sources[0], entityType);
			// A single source container that holds no data object of the type also gives null.
			if (ListOperations.IsEmpty(dataRefs))
				return null;

			return ListOperations.First(dataRefs);
		}

		/// <summary>
		/// This function retrieves the component to display in the table for a particular cell given the cell container
		/// </summary>
		/// <param name="container">A container </param>
		/// <returns>A string</returns>
		public static string GetCellDisplayText(IQueryContext context, DataContainerReference container)
		{
			// false leaves user data shares out of the component list; only the first remaining
			// component's display text is used.
			ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);
			if (components != null)
			{
				DataReference component = ListOperations.TryFirst(components);
				if (component != null)
					return DataModelHelper.GetProperty<string>(context, component, "DisplayText");
			}

			return null;
		}

		/// <summary>
		/// Thin wrapper over the components query; includeUserDataShares decides whether user data
		/// share components are listed.
		/// </summary>
		public static ReadOnlyCollection<DataReference> GetCellsForContainer(IQueryContext context, DataContainerReference container, bool includeUserDataShares)
		{
			return GetComponentsForContainerQuery.InvokeAndWait(context, container, includeUserDataShares);
		}

		/// <summary>
		/// This function retrieves the System name of a particular System as it is seen in the ProjectTree
		/// given one of the system's comtainers
		/// </summary>
		/// <param name="container"> The container which we will use to get the System </param>
		/// <returns> The name of the System in Project Schematic </returns>
		public static string GetSystemDisplayNameForContainer(IQueryContext context, DataContainerReference container)
		{
			// Resolves the system through the master component queries, not through the schematic
			// search used by GetSystemIdForContainer.
			DataReference systemCell = GetSystemForContainer(context, container);
			return DataModelHelper.GetProperty<string>(context, systemCell, "DisplayText");
		}

		/// <summary>
		/// This function retrieves the System id (directory name) of a particular System
		/// given one of the systems containers
		/// </summary>
		/// <param name="container"> The container which we will use to get the System </param>
		/// <returns> The id (directory name) of the system </returns>
		public static string GetSystemIdForContainer(IQueryContext context, DataContainerReference container)
		{
			// Tries the schematic data first; the query below is the fallback when no system is
			// found that way.
			DataReference systemCell = GetSystemReferenceFromContainerReference(context, container);
			if (systemCell == null)
			{
				// Cannot retrieve data at checkin / update stage, thus use query instead
				return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
			}

			return DataModelHelper.GetProperty<string>(context, systemCell, "UniqueSystemDirectoryName");
		}

		public static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
		{
			// The container is mapped to its master component first, because the system query
			// works on components rather than containers.
			DataReference cell = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
			return GetSystemForComponentQuery.InvokeAndWait(context, cell);
		}

		/// <summary>
		/// Returns all other containers that use the given container as a source of the given transfer type.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The upstream container.</param>
		/// <param name="transferType">The transfer type of the source link.</param>
		/// <returns>The consuming containers, each listed once.</returns>
		public static List<DataContainerReference> GetDownstreamConsumersOfType(IQueryContext context, DataContainerReference container, string transferType)
		{
			List<DataContainerReference> consumers = new List<DataContainerReference>();

			// Every container in the project is checked, so the cost grows with the number of
			// containers times the number of sources each has.
			foreach (DataContainerReference candidate in context.Project.GetContainers())
			{
				// Skipping the container itself keeps a self-referencing source from listing the
				// container as its own consumer.
				if (container.Equals(candidate))
					continue;

				foreach (KeyValuePair<string, List<DataContainerReference>> sourceEntry in GetSourcesForContainer(context, candidate))
				{
					if (!sourceEntry.Key.Equals(transferType))
						continue;

					foreach (DataContainerReference source in sourceEntry.Value)
					{
						// A candidate that uses the container several times under the same
						// transfer type is still added only once.
						if (source.Equals(container) && !consumers.Contains(candidate))
							consumers.Add(candidate);
					}
				}
			}

			return consumers;
		}

		public static string GetWorkingDirectoryForContainer(IQueryContext context, DataContainerReference container, string addinDirectoryName)
		{
			// The system id doubles as the directory name under which the add-in's working
			// directory is placed.
			string unqiueSysytemDirectoryName = GetSystemIdForContainer(context, container);
			return context.Project.FileManager.GetActiveAddinDirectoryPath(unqiueSysytemDirectoryName, addinDirectoryName);
		}

		/// <summary>
		/// Returns the containing system's working directory and creates it if it doesn't exist yet.
		/// </summary>
		/// <param name="container">A container.</param>
		/// <returns>The working directory.</returns>
		public static string GetOrCreateContainerWorkingDirectory(DataContainerReference container, string addinDirectoryName)
		{
			string errorMessage;

			// Uses the ambient current context, so this can only be called where such a context is
			// available.
			string workingDir = GetWorkingDirectoryForContainer(CurrentContext.AsQueryContext, container, addinDirectoryName);
			string containerWorkingDirectory = System.IO.Path.Combine(workingDir);
			// Any error message from the directory check is discarded, and the path is returned
			// whether or not the directory could be made workable.
			FileManager.CheckOrCreateWorkableDirectory(containerWorkingDirectory, out errorMessage);

			return containerWorkingDirectory;
		}

		/// <summary>
		///  Returns true if container has one or more coupling data receivers.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="container">The container to be queried.</param>
		/// <returns>True if there is at least on coupling datareceiver present.</returns>
		public static bool ContainerHasOneOrMoreCouplingClients(IQueryContext context, DataContainerReference container)
		{
			// True for one or more coupled client containers.
			return GetCoupledClientContainersQuery.InvokeAndWait(context, container).Count > 0;
		}
	}
}
