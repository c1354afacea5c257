/*
 * Reconciles the material-source connections of the engineering-data container in Container with
 * the containers listed in SourceContainers, all under a write lock on that container. It first
 * acquires a connection for each listed container that exposes a supported provider, and records
 * each key in the container's connections data object. It then drops each recorded connection
 * whose container is no longer listed: it deletes materials that came from that connection's
 * material file and releases the connection. Finally, depending on ExternalModelOutputProvider
 * connections, it may clear the default solid and fluid materials.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Registered as a command; the two public fields below are its optional parameters.
    /// </summary>
    [Command("SetSourcesChanged", Namespace = "EngineeringData", Exposure = ExposureLevel.Advanced)]
    public class SetSourcesChangedCommand
    {
        /// <summary>
        /// Engineering-data container whose connections are reconciled; every write lock, lock
        /// suspension and material call in Execute targets it.
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        /// <summary>
        /// Only the Values are read, each as a list of source container references, so the keys do
        /// not affect the result.
        /// </summary>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        /// <summary>
        /// Tries to get the connection reference with the given <paramref name="connectionType"/>
        /// and return <c>true</c> or return <c>false</c>.
        /// </summary>
        /// <returns><c>True</c> if a source of the specified <paramref name="connectionType"/> was found.</returns>
        private bool TryGetConnectionReference(IFullContext context,
            DataContainerReference dataContainerReference, string connectionType,
            out DataReference connectionReference)
        {
            connectionReference = null;
            // The read lock on the source container is released even on the early return, because
            // that return happens inside the using block.
            using (LockHelper.ContainerReadLock(context, dataContainerReference))
            {
                // Only the first reference of the type is taken; if several exist, the project's
                // enumeration order decides which one is used.
                foreach (var reference in context.Project.GetDataReferencesByType(dataContainerReference, connectionType))
                {
                    connectionReference = reference;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the <paramref name="connectionDataObj"/> has a connection whose
        /// data reference is of the specified <paramref name="connectionType"/>.
        /// </summary>
        private bool HasConnectionReferenceOfType(ContainerConnectionsDataObject connectionDataObj, string connectionType)
        {
            // A missing connections object counts as having no connections of any type.
            if (connectionDataObj == null)
            {
                return false;
            }
            // Entries with a null data reference are skipped so that reading Type cannot throw.
            return (connectionDataObj.Connections
                .Where(connection => connection.Key != null)
                .Any(connection => connection.Key.Type == connectionType));
        }

        /// <summary>
        /// Any exception thrown inside is rethrown as a plain Exception, including one raised after
        /// earlier connections were already added or removed.
        /// </summary>
        public void Execute(IFullContext context)
        {
            try
            {
                using (LockHelper.ContainerWriteLock(context, Container))
                {
                    EDContainer edContainer = Util.GetEDContainer(context, Container, false);
                    var connectionDataObj = Util.GetContainerConnectionsDataObject(context, edContainer);
                    // If no sources are connected that's okay
                    if (connectionDataObj == null && 
                        (SourceContainers == null || SourceContainers.Count == 0))
                    {
                        // With nothing to add and nothing to remove, the container is left
                        // untouched.
                        return;
                    }
                    // This makes sure we get a connections data object which is attached
                    connectionDataObj = Util.GetContainerConnectionsDataObject(context, edContainer);

                    // The default-material step is a candidate only when no
                    // ExternalModelOutputProvider connection exists before any change and the
                    // add-in reports not using the default material; the flag is rechecked after
                    // reconciliation.
                    bool shouldSetDefaultMaterialForEmptyModule = !HasConnectionReferenceOfType(connectionDataObj, "ExternalModelOutputProvider") && !Addin.ShouldUseDefaultMaterial();

                    // Add any new connections
                    if (SourceContainers != null)
                    foreach (var containerList in SourceContainers.Values)
                    {
                        // Each listed container is probed on its own, so two containers in the
                        // same list yield two connections.
                        foreach(var container in containerList)
                        {
                            var sourceContainer = container;
                            var typeOfContainer = context.Project.GetContainerType(sourceContainer);
                            DataReference sourceReference = null;
                            ArgumentDictionary materialConnectionArgList = new ArgumentDictionary();

                            // Provider types are tried in a fixed priority: FEMSetup, the MatML
                            // object type, ExternalModelOutputProvider, then
                            // AIMEngineeringDataMaterialOutputProvider. The first match wins, and
                            // for FEMSetup the requested data type differs from the reference
                            // type.
                            if (TryGetConnectionReference(context,container, "FEMSetup", out sourceReference))
                            {
                                materialConnectionArgList.Add("Entity", sourceReference);
                                materialConnectionArgList.Add("DataType", "FiniteElementModelMaterials");
                            }
                            else if (TryGetConnectionReference(context, container, Addin.MatMLObjectType, out sourceReference))
                            {
                                materialConnectionArgList.Add("Entity", sourceReference);
                                materialConnectionArgList.Add("DataType", Addin.MatMLObjectType);
                            }
                            else if (TryGetConnectionReference(context, container, "ExternalModelOutputProvider", out sourceReference))
                            {
                                materialConnectionArgList.Add("Entity", sourceReference);
                                materialConnectionArgList.Add("DataType", "ExternalModelOutputProvider");
                            }
                            else if (TryGetConnectionReference(context, container, "AIMEngineeringDataMaterialOutputProvider", out sourceReference))
                            {
                                materialConnectionArgList.Add("Entity", sourceReference);
                                materialConnectionArgList.Add("DataType", "AIMEngineeringDataMaterialOutputProvider");
                            }

                            // An empty argument list means no supported provider was found, so
                            // this source gets no connection and is skipped silently.
                            if (materialConnectionArgList.Count > 0)
                            {
                                // The target container's lock is suspended so the call into the
                                // source provider does not run under this command's write lock.
                                using (LockHelper.SuspendContainerLock(context, Container))
                                {
                                    // The provider fills this output with the connection's key;
                                    // the stored key is passed back when the connection is
                                    // released.
                                    Output<Guid> connectionKey = new Output<Guid>();
                                    materialConnectionArgList.Add("ConnectionKey", connectionKey);
                                    context.InvokeMethodAndWait(sourceReference, "AcquireDataConnection", materialConnectionArgList);
                                    connectionDataObj.AddConnection(sourceReference, connectionKey.Get());
                                }
                            }
                        }
                    }
                    // Find all the source connections that are no longer used and remove them
                    List<DataReference> unusedConnections = new List<DataReference>();
                    // A connection is unused when its reference's container appears in none of the
                    // lists, and every connection is unused if SourceContainers is null. Example:
                    // lists {A} with connections into A and B mark only B's connection. Collecting
                    // these first keeps Connections unmodified while its keys are enumerated.
                    foreach (var connection in connectionDataObj.Connections.Keys)
                    {
                        bool isUnusedConnection = true;
                        if (SourceContainers != null)
                        foreach (var containerList in SourceContainers.Values)
                        {
                            if (containerList.Contains(connection.Container))
                            {
                                isUnusedConnection = false;
                            }
                        }
                        if (isUnusedConnection)
                        {
                            unusedConnections.Add(connection);
                        }
                    }
                    // Remove material files that are no longer used
                    foreach (var connection in unusedConnections)
                    {
                        // Only connections that recorded a material file have materials to clean
                        // up.
                        if (connectionDataObj.MaterialFiles.ContainsKey(connection))
                        {
                            String materialFile = string.Empty;
                            connectionDataObj.MaterialFiles.TryGetValue(connection, out materialFile);
                            DataReferenceSet engineeringMaterials = null;
                            // All locks are suspended while GetMaterials runs against Container,
                            // and the returned set is walked after they resume.
                            using (LockHelper.SuspendLocks(context))
                            {
                                engineeringMaterials = GetMaterials.InvokeAndWait(context, Container);
                            }
                            var enumerator = engineeringMaterials.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                var tmp_material = enumerator.Current;
                                var tmp_data = context.Project.Bind<MaterialDataObject>(tmp_material);
                                String dataSourcePath = (String)tmp_data.GetProperty("Source");
                                // A non-null material file that is not already a valid data-source
                                // path is turned into a local-file source string, so it can be
                                // compared with each material's Source property. The converted
                                // value is kept for the remaining materials.
                                if (dataSourcePath != null && materialFile != null 
                                    && !(DataProviderManager.IsValidDataSourcePath(materialFile)))
                                {
                                    materialFile = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(materialFile);
                                }
                                // Only materials whose Source equals the file are deleted;
                                // materials from other sources stay.
                                if (dataSourcePath == materialFile)
                                {
                                    using (LockHelper.SuspendLocks(context))
                                    {
                                        // The deletion also runs with all locks suspended and is
                                        // awaited before the next material is checked.
                                        DeleteMaterial.InvokeAsync(context, tmp_material).Wait();
                                    }
                                }
                            }
                            // The file entry is dropped once its materials are handled.
                            connectionDataObj.MaterialFiles.Remove(connection);
                        }
                        
                        // Release failures are swallowed so that the connection is still removed
                        // below.
                        try
                        {
                            // If no key is recorded for the connection, the empty Guid is passed
                            // to the release call.
                            Guid connectionKey = Guid.Empty;
                            connectionDataObj.Connections.TryGetValue(connection, out connectionKey);

                            // MatML connections are released by invoking ReleaseDataConnection on
                            // the reference itself with the key; all other types go through
                            // TransferDataHelper.
                            if (connection.Type == Addin.MatMLObjectType)
                            {
                                using (LockHelper.SuspendContainerLock(context, Container))
                                {
                                    ArgumentDictionary releaseConnectionArgList = new ArgumentDictionary();
                                    releaseConnectionArgList.Add("Entity", connection);
                                    releaseConnectionArgList.Add("ConnectionKey", connectionKey);
                                    context.InvokeMethodAndWait(connection, "ReleaseDataConnection", releaseConnectionArgList);
                                }
                            }
                            else
                            {
                                TransferDataHelper.ReleaseDataConnection(context, connection, connectionKey);
                            }
                        }
                        catch {}

                        // Removal happens whether or not the release succeeded.
                        connectionDataObj.Connections.Remove(connection);
                    }

                    if (shouldSetDefaultMaterialForEmptyModule)
                    {
                        // Together with the earlier check, the flag stays true only if no
                        // ExternalModelOutputProvider connection existed before this run, one
                        // exists now, and the add-in does not use the default material.
                        shouldSetDefaultMaterialForEmptyModule = HasConnectionReferenceOfType(connectionDataObj, "ExternalModelOutputProvider");
                    }

                    if (shouldSetDefaultMaterialForEmptyModule)
                    {
                        // The default solid and fluid material settings of Container are cleared
                        // with its lock suspended.
                        using (LockHelper.SuspendContainerLock(context, Container))
                        {
                            Addin.UnsetDefaultSolidAndFluidMaterial(context, Container);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the original message survives, because the original exception is not
                // attached as an inner exception.
                throw new Exception("Failed to Link FE System: " + e.Message);
            }
            
        }
    }
}
