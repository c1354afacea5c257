using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary> 
    /// Duplicate an engineering data cell. 
    /// </summary>
    [Command(Exposure = ExposureLevel.Internal)]
    public class DuplicateEngineeringDataCell
    {
        /// <summary> Name </summary>
        [Parameter]
        public string Name;

        /// <summary> Container </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary> CanDestroySourceData </summary>
        [Parameter]
        public bool CanDestroySourceData;

        /// <summary> UpstreamContainerMap </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary> CreatedContainer </summary>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary> AllSystemProperties </summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary/>
        public void Execute(IFullContext context)
        {
            EDContainer newContainer = null;
            using (LockHelper.ContainerReadLock(context, Container))
            {
                if (!Addin.hasInitialized)
                {
                    // The library must be initialized before any EDContainer is created or
                    // materials are bound.
                    InitializeEngineeringDataLibrary.ExecuteInitialize(context);
                }

                // Create container + stuff
                newContainer = new EDContainer("Melmedex.EngineeringData.Commands.Addin:Engineering Data");
                if (newContainer == null)
                {
                    throw new ArgumentException(Locale.FailedtoInitializeEDContainer);
                }

                // The container is added to the project before the source is read, so it exists
                // even when the source cannot be resolved.
                var newContainerReference = context.Project.AddContainer(newContainer, Name, "MaterialKey");

                using ( LockHelper.ContainerWriteLock(context,newContainerReference))
                { 

                var srcContainer = Util.GetEDContainer(context.Project, Container, false);
                if (srcContainer == null)
                {
                    // Returning here leaves the container added above with no materials, and the
                    // timestamp pass after the locks still runs on it.
                    return;
                }

                // Default Materials 
                newContainer.DefaultFluidMaterial = srcContainer.DefaultFluidMaterial;
                // These start as the source IDs; they stay that way only if no material in the
                // loop below matches them.
                newContainer.DefaultSolidMaterial = srcContainer.DefaultSolidMaterial;
                // Update default materials.
                IEnumerable<DataReference> allMaterials = null;
                allMaterials = context.Project.GetDataReferencesByType(Container, "Material");
                using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                {
                    var requiresFluidMat = !string.IsNullOrEmpty(srcContainer.DefaultFluidMaterial);
                    var requiresSolidMat = !string.IsNullOrEmpty(srcContainer.DefaultSolidMaterial);

                    // A default that is empty in the source counts as already found, so the loop
                    // never searches for it.
                    var foundFluid = !requiresFluidMat;
                    var foundSolid = !requiresSolidMat;

                    foreach (var mat in allMaterials)
                    {
                        var matObj = Util.TryBind<IMaterial>(context, mat);
                        var dataTransferId = matObj.DataTransferID;
                        var materialObject = DuplicateMaterial.DoDuplicateMaterial(context, mat, 
                            newContainer.ContainerReference, !CanDestroySourceData, CanDestroySourceData);
                        // Check only while at least one default material is still to be found
                        if (!(foundFluid && foundSolid))
                        {
                            //if fluid isnt found, and is required, check if equal
                            if (!foundFluid && (srcContainer.DefaultFluidMaterial == dataTransferId))
                            {
                                var newMat = Util.TryBind<IMaterial>(context, materialObject);
                                // The new container's default is switched from the source ID
                                // copied earlier to the ID of the duplicated material, so the
                                // default refers to a material inside the new container.
                                newContainer.DefaultFluidMaterial = newMat.DataTransferID;
                                // The source default is reassigned the same ID it was compared
                                // against, so its value is unchanged after the match.
                                srcContainer.DefaultFluidMaterial = matObj.DataTransferID;
                                foundFluid = true;
                            }
                            //if solid isnt found, and is required, check if equal 
                            if (!foundSolid && (srcContainer.DefaultSolidMaterial == dataTransferId))
                            {
                                var newMat = Util.TryBind<IMaterial>(context, materialObject);
                                newContainer.DefaultSolidMaterial = newMat.DataTransferID;
                                srcContainer.DefaultSolidMaterial = matObj.DataTransferID;
                                foundSolid = true;
                            }
                        }
                    }
                }

                // Duplicate the TransferData if it is still valid and still exists
                if (AllSystemProperties.ContainsKey("UniqueSystemDirectoryName"))
                {
                    // Only the first value of the property is used as the directory of the new
                    // system.
                    CopyTransferData(context, newContainer, srcContainer, AllSystemProperties["UniqueSystemDirectoryName"][0]);
                }

                if (CreatedContainer != null)
                    CreatedContainer.Set(newContainerReference);
                }
            }
            // Since we copied the transfer files we need to update the timestamps
            using (LockHelper.ContainerWriteLock(context,newContainer.ContainerReference))
            {
                // This runs after the outer locks are released and after all copies are
                // registered, so the container's update time read here already reflects the
                // additions made above.
                this.UpdateTransferDataTimestamps(context, newContainer);
            }

        }

        /// <summary>
        /// We must update the timestamps on the TransferData objects we copied 
        /// with the timestamp on the owning EDContainer, otherwise the event monitor
        /// will consider the TransferData out of date then disconnect the component and copy it.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="newContainer"></param>
        private void UpdateTransferDataTimestamps (IFullContext context, EDContainer newContainer)
        {    
            // The new container's own update time is stamped onto every copied TransferData, so
            // the copies read as current relative to their new owner instead of keeping the source
            // stamp.
            var lastUpdated = context.Project.GetLastUpdateTime(newContainer.ContainerReference);
            foreach (var transfer in newContainer.GetDataObjectsByType<DataTransferDataObject>())
            {
                foreach (var dataType in transfer.ValidDataTypes)
                {
                    if (transfer.DataTypeToTransferData.ContainsKey(dataType))
                    {
                        newContainer.GetDataObject<TransferData>(transfer.DataTypeToTransferData[dataType].DataIdentifier.Name).LastUpdate = lastUpdated;
                    }
                }
            }       
        }

        /// <summary>
        /// Copies the still valid TransferData of the source container into the new container.
        /// </summary>
        /// <param name="context"> The cmdcontext </param>
        /// <param name="newContainer">New container</param>
        /// <param name="srcContainer">Source container</param>
        /// <param name="newSysId">New sys ID</param>
        private void CopyTransferData(IFullContext context, EDContainer newContainer, EDContainer srcContainer, string newSysId)
        {
            var lastUpdated = context.Project.GetLastUpdateTime(srcContainer.ContainerReference);
            // Duplicate the TransferData if it is still valid and still exists. Basically we copy the file that was created and 
            // then reregister it with the new container.
            foreach (var transfer in srcContainer.GetDataObjectsByType<DataTransferDataObject>())
            {
                // A new transfer object is created for every source transfer object, even when
                // none of its data types end up qualifying for copying.
                var newTransferObj = new DataTransferDataObject(transfer.Name, newContainer);
                foreach (var dataType in transfer.ValidDataTypes)
                {
                    if (transfer.DataTypeToTransferData.ContainsKey(dataType))
                    {
                        var srcTransferData = srcContainer.GetDataObject<TransferData>(transfer.DataTypeToTransferData[dataType].DataIdentifier.Name);
                        // A transfer file is copied only when its stamp equals the source
                        // container's last update time and the source defaults are unchanged;
                        // anything else is treated as stale and left for regeneration rather than
                        // carried into the new system.
                        if (srcTransferData != null && srcTransferData.Data != null && lastUpdated == srcTransferData.LastUpdate && !srcContainer.DefaultMaterialsChanged)
                        { 
                            var newTransferData = new TransferData(srcTransferData.Name, newContainer);
                            // The reference is added before the file is copied; if the file step
                            // returns early, the entry stays with no registered Data.
                            newTransferObj.DataTypeToTransferData.Add(dataType, newTransferData.GetDataReference());
                            CopyTransferFile(context, newContainer, srcTransferData.Data, dataType, newTransferData, newSysId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the transfer file into the new system directory and registers it with the new container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="newContainer"></param>
        /// <param name="srcTransferData"></param>
        /// <param name="dataType"></param>
        /// <param name="targetTransferData"></param>
        /// <param name="newSysId"></param>
        private static void CopyTransferFile(IFullContext context, EDContainer newContainer, DataReference srcTransferData, string dataType, TransferData targetTransferData, string newSysId)
        {
            // An empty location means no file exists for this data, and nothing is copied.
            var oldLocation = DataModelHelper.GetProperty<string>(context, srcTransferData, "Location");

            // Get the new transfer file location. This is in the ENGD directory of the new system.
            var newLocation = String.Format("{0}{1}{2}.{3}",
                context.Project.FileManager.GetActiveAddinDirectoryPath(newSysId, "ENGD"),
                Path.DirectorySeparatorChar,
                dataType,
                "engd");

            // No work to do? Nothing existed or new location is malformed.
            if (String.IsNullOrEmpty(oldLocation) || String.IsNullOrEmpty(newLocation))
            {
                return;
            }

            // We have to actually copy the transfer file
            File.Copy(oldLocation, newLocation, true);

            // Locks are suspended because registering and associating the file go through separate
            // commands that may need their own locks on project data.
            using (LockHelper.SuspendLocks(context))
            {
                var edFileType = GetFileTypeQuery.InvokeAndWait(context, "EngineeringData");
                // Data is replaced with the newly registered file, so the new TransferData never
                // points at the source system's file.
                targetTransferData.Data = RegisterFileCommand.InvokeAndWait(context, newLocation, null, edFileType);
                AssociateFileWithContainerCommand.InvokeAndWait(context, targetTransferData.Data, newContainer.ContainerReference);
            }
        }

        /// <summary/>
        internal static string GetSystemIDForContainer(IQueryContext context, DataContainerReference container)
        {
            // Find the system for the transferdata container
            // First find the master component for the container then get the system for that
            // if the container is missing or the query fails, we get an empty string
            try
            {
                var materialComp = GetSystemForContainer(context, container);
                if (materialComp == null)
                {
                    // With no system found, the directory name is looked up for the container
                    // itself.
                    return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                }
                else
                {
                    return DataModelHelper.GetProperty<string>(context, materialComp, "UniqueSystemDirectoryName");
                }
            }
            catch (Exception)
            {
                // Any failure in either lookup gives an empty string rather than an exception.
                return String.Empty;
            }
        }

        /// <summary/>
        internal static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                var component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                return GetSystemForComponentQuery.InvokeAndWait(context, component);
            }
            catch (Exception)
            {
                // Failure of either query, including when no master component exists, gives null,
                // which makes the caller take the fallback path.
                return null;
            }
        }
    }
}
