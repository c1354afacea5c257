/*
 * Refreshes the materials of an engineering data container from its modified upstream sources.
 * Execute holds a write lock on Container, resolves the EDContainer, its transfer map, its
 * connections object and its add-in directory, then walks every modified upstream container. For
 * each one it looks up four connection types and hands each known connection to ProcessMatML (two
 * types), ProcessExternalModel or ProcessAimMaterial. The first merges a re-read material file
 * into existing materials; the second reconciles external models against a transfer XML and runs
 * an external converter; the third copies a transfer file locally and reloads it. Nested commands
 * run with locks suspended, and the project is signalled refreshed at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Common.Interop.FEConsumer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using DataObject = Melmedex.Core.DataModel.DataObjects.DataObject;
using Melmedex.Core.FileManagement;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Command to refresh the resources in a Engineering Data Resources system
    /// </summary>
    [Command("RefreshResources", Exposure = ExposureLevel.Technical)]
    public class RefreshCommand : ICommand
    {
        /// <summary>
        /// The Engineering Data resources system container to have its resources refreshed
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Configuration file name passed to the converter through its -config argument in
        /// GenerateMaterialFileForExternalModel.
        /// </summary>
        private const string ConfigFileName = "Melviren.FEParse.Console.config";

        /// <summary>
        /// Try to get a connection reference from the container
        /// </summary>
        /// <param name="context">The current context</param>
        /// <param name="dataContainerReference">The container to check</param>
        /// <param name="connectionType">The connection to look for</param>
        /// <param name="connectionReference">The connection reference if found</param>
        /// <returns>True if a connection reference was found</returns>
        private bool TryGetConnectionReference(IFullContext context, DataContainerReference dataContainerReference, string connectionType, out DataReference connectionReference)
        {
            // Set before anything else so the out parameter has a value on the false path.
            connectionReference = null;
            // The read lock on the inspected container is held only while its references are
            // enumerated, and is released before the caller processes the result.
            using (LockHelper.ContainerReadLock(context, dataContainerReference))
            {
                // Only the first reference of the requested type is returned, and any further ones
                // are ignored. The lookup goes through CurrentContext rather than the context
                // parameter, while the lock is taken through the parameter.
                foreach (DataReference connectionRef in CurrentContext.AsCommandContext.Project.GetDataReferencesByType(dataContainerReference, connectionType))
                {
                    connectionReference = connectionRef;
                    return true;
                }
            }
            // Reached only when the container has no reference of this type.
            return false;
        }

        /// <summary>
        /// Re-reads the material file behind one connection and folds it into the container. Each
        /// existing material whose unique source equals the path recorded at the last refresh is
        /// merged with its new version and removed from the read collection. The path is then
        /// recorded again, and whatever materials remain in the collection are added as new ones.
        /// The method returns quietly when there is no connection, no file path, no file on disk,
        /// or no materials in the file.
        /// </summary>
        private void ProcessMatML(IFullContext context, ContainerConnectionsDataObject connectionDataObj, DataReference resourceFileDataRef, EDContainer edContainer)
        {
            // Execute already checks this before calling, so here it only guards direct calls.
            if (!connectionDataObj.Connections.ContainsKey(resourceFileDataRef))
                return;

            string resourceFilePath = string.Empty;
            // search for the external MatML File reference in the connection
            Guid connectionKey;
            // ContainsKey succeeded above, so TryGetValue always finds the connection key.
            connectionDataObj.Connections.TryGetValue(resourceFileDataRef, out connectionKey);

            // Get the ResourceFile file from the connection information
            var output = new Output<DataReference>();
            // The invoked RetrieveData method fills the Output holder; its result is read back
            // through output.Get() once the call has finished.
            var arguments = new ArgumentDictionary { { "ConnectionKey", connectionKey }, { "Data", output } };
            context.InvokeMethodAndWait(resourceFileDataRef, "RetrieveData", arguments);
            var outputFileReference = output.Get();
            // A null file reference leaves resourceFilePath empty, which ends the method at the
            // next check.
            if (outputFileReference != null)
            {
                using (LockHelper.ContainerReadLock(context, outputFileReference.Container))
                {
                    // Location is read under a read lock on the file's own container, not on the
                    // command's Container.
                    resourceFilePath = (string)context.Project.GetProperty(outputFileReference, "Location");
                }
            }

            if (String.IsNullOrEmpty(resourceFilePath))
            {
                return;
            }

            IMaterialColl matColl = null;
            if (resourceFilePath != string.Empty)
            {
                // A path that no longer exists on disk also ends this connection's refresh without
                // an error.
                if(!File.Exists(resourceFilePath))
                    return;
                // This read lock is taken on the command's Container while the file is parsed.
                using (LockingHelper.ContainerReadLockAndGC(context, Container))
                {
                    // The migration handler is attached only for the duration of the read, so
                    // messages raised while parsing are forwarded, and it is detached right after.
                    MigrationPublishEvent.handleMigrationMessage += MigrationPublishEvent.SendMigrationMessage;
                    // The second output of DoReadMaterials is discarded.
                    matColl = ReadMaterials.DoReadMaterials(resourceFilePath, out _);
                    MigrationPublishEvent.handleMigrationMessage -= MigrationPublishEvent.SendMigrationMessage;
                }
            }

            // With nothing read, the container is left unchanged and no path is recorded.
            if (matColl == null || matColl.Count == 0)
            {
                return;
            }

            // MaterialFiles holds the path recorded by an earlier refresh of this connection. Only
            // when such an entry exists are existing materials merged; otherwise every read
            // material is added as new at the end.
            if (connectionDataObj.MaterialFiles.ContainsKey(resourceFileDataRef))
            {
                string matPath = string.Empty;
                connectionDataObj.MaterialFiles.TryGetValue(resourceFileDataRef, out matPath);

                // BUG 460266: Got list of materials in this container where EDRC source
                DataReferenceSet containerMatRefs = null;

                // In container refresh we will not hold locks as it will potentially call into multiple containers
                using (LockHelper.SuspendLocks(context))
                {
                    // The material query may reach into other containers, so it runs with locks
                    // suspended.
                    containerMatRefs = GetMaterials.InvokeAndWait(context, Container);
                }
                foreach (DataReference old_matRef in containerMatRefs)
                {
                    Material.IMaterial old_mat = context.Project.Bind<Material.IMaterial>(old_matRef);

                    // When the material has a unique source, matPath is converted into a
                    // data-source string if it is not one already. The reassignment persists, so
                    // later iterations compare against the converted form.
                    if (old_mat.UniqueSource(context) != null && matPath != null)
                    {
                        if (!DataProviderManager.IsValidDataSourcePath(matPath))
                            matPath = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(matPath);
                    }

                    // Only materials whose unique source equals the recorded path are merged.
                    // Materials from other sources in the same container are skipped.
                    if (matPath != null && string.Equals(old_mat.UniqueSource(context), matPath))
                    {
                        // Lookup is by DataTransferID first, with NameInSource as a fallback.
                        Material.IMaterial new_mat = matColl.GetByName(old_mat.DataTransferID) ??
                            matColl.GetByName(old_mat.NameInSource);

                        // A match found through the name fallback is still skipped unless its
                        // DataTransferID equals the old one, so a merge always needs equal
                        // transfer IDs.
                        if (new_mat == null || new_mat.DataTransferID != old_mat.DataTransferID)
                        {
                            continue;
                        }

                        // Extra metadata from each new property is applied to the old material
                        // before the merge.
                        foreach (var matProp in new_mat.MaterialProperties)
                        {
                            Material.MaterialClass.SetExtraMetaData(old_mat, (IMaterialProperty)matProp);
                        }

                        MaterialClass convertedMaterial = old_mat as MaterialClass;
                        // The merge below needs the concrete MaterialClass, so any other IMaterial
                        // implementation stops the whole refresh with an exception.
                        if (convertedMaterial == null)
                        {
                            throw new System.ArgumentNullException();
                        }

                        // MergeWithoutDelete fills these lists with variable tables and variables
                        // that the new material no longer has. They are deleted through commands
                        // after the merge instead of inside it.
                        var vtToRemove = new System.Collections.Generic.List<VariableTable>();
                        var varToRemove = new System.Collections.Generic.List<Variable>();
                        bool anyFieldVariableChanges = false;
                        bool materialChanged = false;

                        // WatchChildren is forced on for the merge and restored to its saved value
                        // after both batch updates close.
                        bool sweepChildren = convertedMaterial.WatchChildren;
                        convertedMaterial.WatchChildren = true;
                        // Refresh leads to multiple set dataObject property
                        using (BatchUpdate.BeginBatchUpdate(context.Project.Bind<MaterialDataObject>(old_matRef)))
                        {
                            // Both the data object and the material batch their updates, so the
                            // many property sets made by the merge are applied as one update.
                            using (convertedMaterial.BeginBatchUpdate())
                            {
                                // If NameInSource is unchanged, the current display name,
                                // including any user rename, is kept. Otherwise the new display
                                // name is made unique within the library. The value is captured
                                // before the merge and written back after it, because the merge
                                // may overwrite DisplayName.
                                var oldName = (convertedMaterial.NameInSource == new_mat.NameInSource) ? convertedMaterial.DisplayName : edContainer.Library.GetMaterials().GetUniqueName(new_mat.DisplayName);
                                // Returns whether the merge changed anything; this later decides
                                // whether outputs are signalled.
                                materialChanged = convertedMaterial.MergeWithoutDelete(new_mat, ref vtToRemove, ref varToRemove);
                                convertedMaterial.DisplayName = oldName;

                                // Any merged item without a DataReference was created by the merge
                                // and gets a data object parented to its owner. A new property
                                // gets only its own data object here, and only existing property
                                // data have their variables checked.
                                foreach (IMaterialProperty prop in convertedMaterial.MaterialProperties)
                                {
                                    DataReference matPropRef = DataModel.Addin.GetPropertyDataReference(prop);
                                    if (matPropRef == null)
                                    {
                                        matPropRef = new MaterialPropertyDataObject(prop, edContainer).GetDataReference();
                                        DataModel.Addin.AddParentRelation(matPropRef, old_matRef);
                                    }
                                    else
                                    {
                                        foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
                                        {
                                            DataReference matPropDataRef = DataModel.Addin.GetPropertyDataDataReference(data);
                                            if (matPropDataRef == null)
                                            {
                                                matPropDataRef = new MaterialPropertyDataDataObject(data, edContainer).GetDataReference();
                                                DataModel.Addin.AddParentRelation(matPropDataRef, matPropRef);
                                            }
                                            else
                                            {
                                                // A new variable gets its data object under the
                                                // property data. A field variable is also registered
                                                // on the material so that it can later be found by
                                                // name in UpdateFieldVariable.
                                                foreach (IMaterialVariable variable in data.Variables)
                                                {
                                                    if (DataModel.Addin.GetVariableDataReference(variable) == null)
                                                    {
                                                        var variableDataObject = new MaterialVariableDataObject(variable, edContainer);
                                                        DataModel.Addin.AddParentRelation(variableDataObject.GetDataReference(), matPropDataRef);

                                                        FieldVariableClass fieldVariable = variable as FieldVariableClass;
                                                        if (fieldVariable != null)
                                                        {
                                                            DataModel.Addin.AddFieldVariableDataReference(old_matRef, fieldVariable, edContainer);
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }

                                }
                                // Obsolete variables are deleted before obsolete tables, each
                                // through its delete command with locks suspended. Items that
                                // never had a DataReference are skipped.
                                using (LockHelper.SuspendLocks(context)) // delete nested properties after the rendering
                                {
                                    foreach (var obsVar in varToRemove)
                                    {
                                        var varRef = DataModel.Addin.GetVariableDataReference(obsVar);
                                        if (varRef != null)
                                        {
                                            DeletePropertyDataVariableInvoker.InvokeAndWait(context, varRef);
                                        }
                                    }
                                    foreach (var obsTable in vtToRemove)
                                    {
                                        var tableRef = DataModel.Addin.GetPropertyDataDataReference(obsTable);
                                        if (tableRef != null)
                                        {
                                            DeleteMaterialPropertyData.InvokeAndWait(context, tableRef);
                                        }
                                    }
                                } // End delete nested properties after the rendering

                                // Field variable defaults, limits and units are compared after the
                                // merge and pushed through property commands.
                                anyFieldVariableChanges = CheckFieldVariablesAgainstUpdate(context, old_mat, old_matRef, new_mat);

                                // Removing the merged material keeps
                                // FinishReadMaterialsWithoutUndo at the end from adding it a
                                // second time as a new material.
                                matColl.Remove(new_mat);
                            }
                        }
                        convertedMaterial.WatchChildren = sweepChildren;

                        // Outputs are signalled only when the merge or a field variable update
                        // changed something.
                        if (materialChanged || anyFieldVariableChanges)
                        {
                            edContainer.SignalOutputsGenerated();
                        }
                    }
                }
                // finally remove the material from the material dictionary
                connectionDataObj.MaterialFiles.Remove(resourceFileDataRef);
            }

            // The path entry was removed above whenever it existed, so Add does not hit a
            // duplicate key. Materials still left in matColl are the unmatched ones, or all of
            // them on a first refresh.
            using (LockingHelper.ContainerWriteLockAndGC(context, Container))
            {
                //Add the external material to the dictionary
                connectionDataObj.MaterialFiles.Add(resourceFileDataRef, resourceFilePath);
                ReadMaterials.FinishReadMaterialsWithoutUndo(context, edContainer, resourceFilePath, matColl);
            }
        }

        /// <summary>
        /// Collects every field variable of the new material, then updates each field variable of
        /// the old material from the first new one with the same TypeName. It returns true if at
        /// least one update changed something.
        /// </summary>
        private bool CheckFieldVariablesAgainstUpdate(IFullContext context, Material.IMaterial oldMat, DataReference oldMatDr, Material.IMaterial newMat)
        {
            // New material to compare against
            List<FieldVariableClass> newFieldBackedVariables = new List<FieldVariableClass>();
            foreach (var matProp in newMat.MaterialProperties)
            {
                foreach (var data in ((IMaterialProperty)matProp).MaterialPropertyDatas)
                {
                    foreach (var variable in ((Material.IMaterialPropertyData)data).Variables)
                    {
                        FieldVariableClass newFieldVariable = variable as FieldVariableClass;
                        if (newFieldVariable != null)
                        {
                            newFieldBackedVariables.Add(newFieldVariable);
                        }
                    }
                }
            }
            // Without field variables in the new material there is nothing to compare, so nothing
            // is reported as changed.
            if (newFieldBackedVariables.Count == 0)
            {
                return false;
            }

            bool isAnyFieldVariableChanged = false;

            // Loop all field variables in oldMat
            foreach (var matProp in oldMat.MaterialProperties)
            {
                foreach (var data in ((IMaterialProperty)matProp).MaterialPropertyDatas)
                {
                    foreach (var variable in ((Material.IMaterialPropertyData)data).Variables)
                    {
                        FieldVariableClass fieldVarOldMat = variable as FieldVariableClass;
                        if (fieldVarOldMat != null)
                        {
                            // Verify against new variable and update accordingly
                            // Replace property set with a command calling the property set to keep track of changes
                            int index = newFieldBackedVariables.FindIndex(fv => fv.TypeName == fieldVarOldMat.TypeName);
                            // An old field variable whose TypeName has no counterpart is left
                            // untouched. Several old variables of one type all match the same
                            // first new variable.
                            if (index >= 0)
                            {
                                var isChanged = UpdateFieldVariable(context, oldMatDr, fieldVarOldMat, newFieldBackedVariables[index]);
                                // The flag only latches to true, and every match is still updated
                                // after the first change is found.
                                if (isAnyFieldVariableChanged == false && isChanged)
                                {
                                    isAnyFieldVariableChanged = true;
                                }
                            }
                        }
                    }
                }
            }
            return isAnyFieldVariableChanged;
        }

        /// <summary>
        /// Compares default value, upper limit, lower limit and field unit, and issues one
        /// SetEntityPropertyCommand per differing attribute so that each change goes through a
        /// command. It returns true if any command was issued.
        /// </summary>
        private bool UpdateFieldVariable(IFullContext context, DataReference oldMatDr, FieldVariableClass fieldVarOldMat, FieldVariableClass fieldVarNewMat)
        {
            bool changed = false;
            // Any null argument means nothing is updated.
            if (context == null || oldMatDr == null || fieldVarOldMat == null || fieldVarNewMat == null)
                return false;

            // If EqualTo reports the two variables equal, no attribute is checked and no command
            // is issued.
            if (fieldVarOldMat.EqualTo(fieldVarNewMat))
                return false;

            // The field variable data object is found by the old variable's name on the old
            // material's reference.
            FieldVariableDataObject fieldVariableDataObject = DataModel.Addin.GetFieldVariableDataObject(oldMatDr, fieldVarOldMat.Name);
            // Defaults count as changed only when they differ by more than 1e-10. For example, 20
            // and 20.00000000001 differ by 1e-11 and are treated as equal.
            if (Math.Abs(fieldVarOldMat.DefaultDataValue - fieldVarNewMat.DefaultDataValue) > 1e-10)
            {
                // Default value string should have unit
                double defaultValue = fieldVarNewMat.DefaultDataValue;
                string unit = fieldVariableDataObject.Unit;
                string quantityType = fieldVariableDataObject.QuantityType;
                // The unit is the data object's own unit, unless a display unit system is set and
                // the quantity type is valid. In that case the unit for that system and quantity
                // type is used together with the new numeric default.
                string unitSystem = Util.GetDisplayUnitSystem(context);
                if (!string.IsNullOrEmpty(unitSystem))
                {
                   if (UnitsManagerWrapper.IsValidQuantityName(quantityType))
                   {
                       unit = UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unitSystem, quantityType);
                   }
                }
                var defaultDataString = new Quantity(defaultValue, unit).ToString();
                // The property set is a nested command, so it runs with locks suspended, as do the
                // three sets below.
                using (LockHelper.SuspendLocks(context))
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, fieldVariableDataObject.GetDataReference(), "DataString", defaultDataString);
                }
                changed = true;
            }
            // Limits are compared with EqualsTo and written as the new material's limit value
            // strings.
            if (!fieldVarOldMat.UpperLimit.EqualsTo(fieldVarNewMat.UpperLimit))
            {
                using (LockHelper.SuspendLocks(context))
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, fieldVariableDataObject.GetDataReference(), "UpperLimitString", fieldVarNewMat.UpperLimitValue);
                }
                changed = true;
            }
            if (!fieldVarOldMat.LowerLimit.EqualsTo(fieldVarNewMat.LowerLimit))
            {
                using (LockHelper.SuspendLocks(context))
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, fieldVariableDataObject.GetDataReference(), "LowerLimitString", fieldVarNewMat.LowerLimitValue);
                }
                changed = true;
            }
            // The field unit is compared with string equality, so a difference in case alone also
            // triggers an update.
            if (fieldVarOldMat.FieldUnit != fieldVarNewMat.FieldUnit)
            {
                using (LockHelper.SuspendLocks(context))
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, fieldVariableDataObject.GetDataReference(), "Unit", fieldVarNewMat.FieldUnit);
                }
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// The method called when the command is invoked.
        /// </summary>
        /// <param name="context">The context in which the command is invoked</param>
        public void Execute(IFullContext context)
        {
            // The modified upstream containers are collected before the write lock is taken. Each
            // dictionary value is a list of source containers.
            SourceContainerDictionary upstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container);
            // Get the EDContainer
            using (LockHelper.ContainerWriteLock(context, Container))
            {
                EDContainer edContainer = Util.GetEDContainer(context, Container, false);

                // Get the transfer map
                ReadOnlyCollection<TransferMapDataManager> transferMaps = edContainer.GetDataObjectsByType<TransferMapDataManager>();
                TransferMapDataManager transferMap;
                // The first existing transfer map is reused; otherwise a new one is created on the
                // container, and ProcessExternalModel fills it.
                if (transferMaps != null && transferMaps.Count > 0)
                {
                    transferMap = transferMaps[0];
                }
                else
                {
                    transferMap = new TransferMapDataManager(edContainer);
                }

                // Get the connections data object of the engineering data resource
                ContainerConnectionsDataObject connectionDataObj = Util.GetContainerConnectionsDataObject(context, edContainer);

                string uniqueId;
                using (LockHelper.SuspendLocks(context))
                {
                    // The directory name query is a nested command invoked while the write lock is
                    // held, so locks are suspended around it.
                    uniqueId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, edContainer.ContainerReference);
                }

                // The ENGD add-in directory for this container, with a trailing separator.
                // ExternalFileReference appends generated file names to it.
                string extModelMaterialFile = string.Format("{0}{1}", context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueId, "ENGD"), Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture));

                //Iterate connected materials
                foreach (List<DataContainerReference> sourceContainers in upstreamContainers.Values)
                {
                    // Each source container is checked for all four connection types, so a single
                    // container can trigger several processors in one refresh.
                    foreach (DataContainerReference sourceContainer in sourceContainers)
                    {
                        // First find the connections of type FEMSetup
                        context.Project.GetContainerType(sourceContainer);
                        DataReference resourceFileDataRef = null;

                        // Simulation resource
                        if (TryGetConnectionReference(context, sourceContainer, "FEMSetup", out resourceFileDataRef))
                        {
                            // A simulation setup connection is processed by the same material file
                            // merge as a MatML connection.
                            if (connectionDataObj.Connections.ContainsKey(resourceFileDataRef))
                            {
                                // Process the connection
                                ProcessMatML(context, connectionDataObj, resourceFileDataRef, edContainer);
                            }
                        }

                        // MatML resource
                        if (TryGetConnectionReference(context, sourceContainer, Addin.MatMLObjectType, out resourceFileDataRef))
                        {
                            if (connectionDataObj.Connections.ContainsKey(resourceFileDataRef))
                            {
                                // Process the connection
                                ProcessMatML(context, connectionDataObj, resourceFileDataRef, edContainer);
                            }
                        }

                        // External model connections regenerate material files through the
                        // external converter.
                        if (TryGetConnectionReference(context, sourceContainer, "ExternalModelOutputProvider", out resourceFileDataRef))
                        {
                            if (connectionDataObj.Connections.ContainsKey(resourceFileDataRef))
                            {
                                // Process the connection
                                ProcessExternalModel(context, connectionDataObj, resourceFileDataRef, extModelMaterialFile, transferMap, edContainer);
                            }
                        }

                        // These connections copy a transfer file and reload its materials.
                        if (TryGetConnectionReference(context, sourceContainer, "AIMEngineeringDataMaterialOutputProvider", out resourceFileDataRef))
                        {
                            if (connectionDataObj.Connections.ContainsKey(resourceFileDataRef))
                            {
                                // Process the connection
                                ProcessAimMaterial(context, connectionDataObj, resourceFileDataRef, transferMap, edContainer);
                            }
                        }
                    }
                }

                // The refresh is signalled even when no connection was processed.
                context.Project.SignalRefreshed(Container);
            }
        }


        /// <summary>
        /// Acquire the path of an ExternalFile and, if the file does not exist, create it, then return the path of the file.
        /// </summary>
        private string ExternalFileReference(IFullContext context, ref DataReference fileReference, string extModelMaterialFile,
            string containerName, string fileIdentifier)
        {
            // Returns null for a reference that is no longer alive. Otherwise it picks the first
            // free name of the form container_identifier.engd and registers or renames the file
            // reference to it.
            if (fileReference != null && !fileReference.IsAlive)
            {
                return null;
            }

            // Example: for container "Sys" and identifier "Geom", the name is Sys_Geom.engd. If
            // that exists on disk, Sys_Geom_1.engd is tried, then Sys_Geom_2.engd, and so on.
            var fileName = containerName + "_" + fileIdentifier + ".engd";
            var diskFileName = Path.Combine(extModelMaterialFile, fileName);

            var iteration = 1;
            while (File.Exists(diskFileName))
            {
                fileName = containerName + "_" + fileIdentifier + "_" + iteration + ".engd";
                diskFileName = Path.Combine(extModelMaterialFile, fileName);
                iteration++;
            }

            if (fileReference == null)
            {
                // A new registration is written back through the ref parameter, so the caller's
                // SourceFile field holds it afterwards.
                fileReference = RegisterFileCommand.InvokeAndWait(context, diskFileName, null, null);
            }
            else
            {
                // An existing reference keeps its identity and is only renamed, and only the file
                // name, not the full path, is passed.
                RenameFileCommand.InvokeAndWait(fileReference, null, fileName, false);
            }

            return diskFileName;
        }

        /// <summary>
        /// Copies the transfer file behind the connection into a per-source folder under the ENGD
        /// add-in directory. It then deletes every material loaded from that local copy and reads
        /// the copy again. A missing output or transfer file raises an InvalidOperationException
        /// that asks for an update on the source.
        /// </summary>
        private string ProcessAimMaterial(IFullContext context, ContainerConnectionsDataObject connectionDataObj, DataReference resourceFileDataRef, TransferMapDataManager transferMap, EDContainer edcontainer)
        {
            // Get the resource file from the connection information
            var outputFileReference = TransferDataHelper.RetrieveData(context, resourceFileDataRef, connectionDataObj.Connections[resourceFileDataRef]);
            // Error if null
            if (outputFileReference == null)
                throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. AIM Transfer File is not available: Please try update on '{1}'.", Container.FormatComponentDisplayName(), resourceFileDataRef.Container.FormatComponentDisplayName()));

            // The transfer file reference is a property of the retrieved output, not the output
            // itself.
            DataReference aimResourceFileReference = DataModelHelper.GetProperty<DataReference>(context, outputFileReference, "TransferFile");
            if (aimResourceFileReference == null)
                throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. AIM Transfer File is not available: Please try update on '{1}'.", Container.FormatComponentDisplayName(), outputFileReference.Container.FormatComponentDisplayName()));

            FileInfo resourceFileInfo = new FileInfo(DataModelHelper.GetProperty<string>(context, aimResourceFileReference, "Location"));
            // Error if null
            if (resourceFileInfo == null)
                throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. AIM Transfer File is not available: Please try update on '{1}'.", Container.FormatComponentDisplayName(), outputFileReference.Container.FormatComponentDisplayName()));

            string uniqueId;
            using (LockHelper.SuspendLocks(context))
            {
                uniqueId = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, edcontainer.ContainerReference);
            }
            // The local folder is the add-in directory plus the source container's name. For
            // example, source "SystemA" and file "mats.xml" give ENGD/SystemA/mats.xml.
            string localPath = Path.Combine(context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueId, "ENGD"), outputFileReference.Container.Name);
            string materialFile = Path.Combine(localPath, resourceFileInfo.Name);
            // Handle the file and load
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }
            // An earlier copy is backed up before File.Copy overwrites it.
            if (File.Exists(materialFile))
            {
                context.Project.FileManager.BackupFile(materialFile);
            }
            File.Copy(resourceFileInfo.FullName, materialFile, true);
            using (LockHelper.SuspendLocks(context))
            {
                // The container's material objects are copied into a new list first, because
                // deleting materials changes the collection being walked.
                foreach (DataObject materialDataObject in new List<DataObject>(edcontainer.GetDataObjectsByType("Material")))
                {
                    MaterialDataObject matDataObject = materialDataObject as MaterialDataObject;
                    if (matDataObject != null && matDataObject.SourceFileReference != null)
                    {
                        string diskLocationForMatDef = DataModelHelper.GetProperty<string>(context, matDataObject.SourceFileReference, "Location");
                        // Only materials whose source file Location is exactly this local copy are
                        // deleted. Materials from other files remain.
                        if (!string.IsNullOrEmpty(diskLocationForMatDef) && diskLocationForMatDef == materialFile)
                        {
                            // Delete Material
                            var materialReference = materialDataObject.GetDataReference();
                            // Each deletion takes the container write lock and the graphing and
                            // curve fit locks inside the suspended-lock scope.
                            using (LockHelper.ContainerWriteLock(context, edcontainer.ContainerReference))
                            {
                                using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                                {
                                    DeleteMaterial.DoDeleteMaterial(context, materialReference);
                                }
                            }
                        }
                    }
                }
                // Update Materials
                ReadMaterialsInvoker.InvokeAndWait(context, edcontainer.ContainerReference, materialFile, null, null);
            }

            return materialFile;
        }

        private ExternalModelDataObject getExternalModel(IFullContext context, DataReference inputFile,
            XmlNodeList fileDataList, EDContainer edContainer, ref int iFileData)
        {
            // Dead input references produce no model and do not consume a FileData element.
            if (inputFile == null || !inputFile.IsAlive)
            {
                return null;
            }

            var inputFilePath = DataModelHelper.GetProperty<string>(context, inputFile, "Location");
            // Inputs without a location, or with a .fecdb extension, are also skipped without
            // consuming FileData. For inputs a.x, b.fecdb and c.y, a reads FileData[0], b is
            // skipped and c reads FileData[1].
            if (string.IsNullOrEmpty(inputFilePath) || Path.GetExtension(inputFilePath) == ".fecdb")
            {
                return null;
            }

            // The index advances as soon as an element is taken, even if it is not an XmlElement,
            // so later inputs stay aligned with later elements.
            if (!(fileDataList[iFileData++] is XmlElement fileData))
            {
                return null;
            }

            var fileDataProperties = fileData.GetElementsByTagName("FileDataProperty");
            // The assertion only checks for exactly one FileDataProperty in debug builds; in other
            // builds the first one is used.
            DebugAssertHelper.Assert(fileDataProperties.Count == 1);

            if (!(fileDataProperties[0] is XmlElement fileDataProperty))
            {
                return null;
            }

            // OutputFiles is optional, and its absence leaves FecdbUniqueId null.
            var outputFiles = fileDataProperty.GetElementsByTagName("OutputFiles")[0] as XmlElement;
            string fecdbUniqueId = outputFiles?.GetAttribute("Id");

            // The model identity comes from the FileDataProperty attributes, while FileName and
            // the change time come from the input file reference.
            return new ExternalModelDataObject(edContainer)
            {
                FileName = DataModelHelper.GetProperty<string>(context, inputFile, "FileName"),
                FileLastTimeChange = DataModelHelper.GetProperty<DateTime>(context, inputFile, "LastModifiedTime"),
                FileIdentifier = fileDataProperty.GetAttribute("FileIdentifier"),
                UnitSystem = fileDataProperty.GetAttribute("UnitSystem"),
                ApplicationSource = fileDataProperty.GetAttribute("ApplicationSource"),
                UniqueId = fileDataProperty.GetAttribute("Id"),
                FecdbUniqueId = fecdbUniqueId
            };
        }

        /// <summary>
        /// Reconciles the external models recorded in the transfer map for one source container
        /// with the current input files and transfer XML. A first pass keeps recorded models whose
        /// UniqueId still appears among the inputs and deletes the materials of all the others. A
        /// second pass reuses equal, unchanged models, renaming their files if the identifier
        /// changed. For any other input it deletes recorded models with the same UniqueId, then
        /// generates, reads and records a new material file.
        /// </summary>
        private void ProcessExternalModel(IFullContext context, ContainerConnectionsDataObject connectionDataObj,
            DataReference resourceFileDataRef, string extModelMaterialFile, TransferMapDataManager transferMap, EDContainer edContainer)
        {
            // Get the resource file from the connection information
            var outputFileReference = TransferDataHelper.RetrieveData(context, resourceFileDataRef, connectionDataObj.Connections[resourceFileDataRef]);

            // Abort on error
            if (outputFileReference == null)
            {
                // Unlike ProcessAimMaterial, a missing output only ends this connection's
                // processing without an exception.
                return;
            }

            // The map is keyed by the source container; each recorded model maps to the material
            // references read from its file.
            if (!transferMap.MaterialMap.TryGetValue(outputFileReference.Container, out var materialPropsFileMap))
            {
                materialPropsFileMap = new Dictionary<ExternalModelDataObject, List<DataReference>>();
                transferMap.MaterialMap.Add(outputFileReference.Container, materialPropsFileMap);
            }

            // Inputs are matched to FileData elements in order by getExternalModel.
            var inputFiles = DataModelHelper.GetProperty<List<DataReference>>(context, outputFileReference, "InputFiles");
            DataReference aimTransferFileReference = DataModelHelper.GetProperty<DataReference>(context, outputFileReference, "TransferFile");
            if (aimTransferFileReference == null)
                throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. External Model Transfer File is not available: Please try update on '{1}'.", Container.FormatComponentDisplayName(), outputFileReference.Container.FormatComponentDisplayName()));

            FileInfo resourceFileInfo = new FileInfo(DataModelHelper.GetProperty<string>(context, aimTransferFileReference, "Location"));

            var xmlDoc = new XmlDocument { XmlResolver = null };
            // XmlResolver is null, so external resources referenced by the document are not
            // resolved while loading.
            xmlDoc.Load(resourceFileInfo.FullName);

            if (xmlDoc.DocumentElement == null)
            {
                return;
            }

            var fileDataList = xmlDoc.DocumentElement.GetElementsByTagName("FileData");
            // Debug-only check that the XML has one FileData element per input file.
            DebugAssertHelper.Assert(fileDataList.Count == inputFiles.Count);

            // Check existing external models against new
            var newExtModelObjects = new List<ExternalModelDataObject>();
            var iFileData = 0;
            for (var newIndex = 0; newIndex < inputFiles.Count; newIndex++)
            {
                var newObject = getExternalModel(context, inputFiles[newIndex], fileDataList, edContainer, ref iFileData);
                if (newObject == null)
                {
                    continue;
                }

                // Recorded models are matched to a current input only by UniqueId in this first
                // pass.
                var existingObjects = new List<ExternalModelDataObject>(materialPropsFileMap.Keys).FindAll((ob => ob.UniqueId == newObject.UniqueId));
                if (existingObjects.Count == 0)
                {
                    continue;
                }

                newExtModelObjects.AddRange(existingObjects);
            }

            // Remove obsolete models
            var objectsToRemove =  new List<ExternalModelDataObject>(new List<ExternalModelDataObject>( materialPropsFileMap.Keys ).Except( newExtModelObjects ));
            // A recorded model matched by no current input is obsolete. Its living materials are
            // deleted with locks suspended, and then its entry is removed.
            foreach (var existingObject in objectsToRemove)
            {
                foreach (var dataReference in materialPropsFileMap[existingObject])
                {
                    if (dataReference == null || !dataReference.IsAlive)
                    {
                        continue;
                    }
                    using (LockHelper.SuspendLocks(context))
                    {
                        DeleteMaterial.InvokeAndWait(dataReference);
                    }
                }
                materialPropsFileMap.Remove(existingObject);
            }

            // Process the list apparently without the removed models
            iFileData = 0;
            // The FileData index restarts at zero so the second pass pairs inputs with the same
            // elements as the first.
            for (var newIndex = 0; newIndex < inputFiles.Count; newIndex++)
            {
                var inputFileReference = inputFiles[newIndex];
                var newObject = getExternalModel(context, inputFileReference, fileDataList, edContainer, ref iFileData);

                if (newObject == null)
                {
                    continue;
                }

                var foundEqualObject = false;
                // The keys are copied because entries can be removed inside the loop.
                foreach (var existingObject in new List<ExternalModelDataObject>(materialPropsFileMap.Keys))
                {
                    // An equal model that has not changed is kept as it is, apart from an
                    // identifier rename, and nothing is regenerated for it.
                    if (newObject.Equals(existingObject) && !existingObject.HasChanged)
                    {
                        // If the FileIdentifier has changed (due to geometry name change), change it on the engd
                        if (newObject.FileIdentifier != existingObject.FileIdentifier)
                        {
                            // A new identifier renames the .engd file through
                            // ExternalFileReference. Each material then gets a rebuilt display
                            // name and the new source string.
                            existingObject.FileIdentifier = newObject.FileIdentifier;
                            var updatedExtModelMaterialFile = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(ExternalFileReference(context, ref existingObject.SourceFile, extModelMaterialFile,
                                outputFileReference.Container.Name, existingObject.FileIdentifier), true);
                            // Correct the material name and the material source respectively
                            foreach (var dataReference in materialPropsFileMap[existingObject])
                            {
                                var material = context.Project.TryBind<MaterialClass>(dataReference);
                                // The pattern keeps the text before " (Setup". For example, "Steel
                                // (Setup 1)" yields "Steel", which is then combined with the
                                // container name and the new identifier. Names without that suffix
                                // keep their display name.
                                var materialDataRegex = new Regex("(.*) \\(Setup.*");
                                Match matDataMatch = materialDataRegex.Match(material.DisplayName);
                                if (matDataMatch.Success)
                                {
                                    var materialRealName = matDataMatch.Groups[1].Value;
                                    material.DisplayName = ExternalModelReadMaterials.ExternalModelMaterialName(materialRealName,
                                        outputFileReference.Container.Name, newObject.FileIdentifier);
                                }

                                material.UniqueSource(context, updatedExtModelMaterialFile);
                            }
                        }
                        newExtModelObjects.Add(existingObject);
                        foundEqualObject = true;
                        break;
                    }

                    // A recorded model with a different UniqueId is unrelated to this input and is
                    // left alone.
                    if (newObject.UniqueId != existingObject.UniqueId)
                    {
                        continue;
                    }

                    // No matter if the changes come from a mesh or setup change, any change is expected to modify the UUID of the External Model
                    foreach (var dataReference in materialPropsFileMap[existingObject])
                    {
                        // Same UniqueId but not reusable: the old materials are deleted and the
                        // entry is removed, so the input is regenerated below.
                        if (dataReference == null || !dataReference.IsAlive)
                        {
                            continue;
                        }
                        using (LockHelper.SuspendLocks(context))
                        {
                            DeleteMaterial.InvokeAndWait(dataReference);
                        }
                    }
                    // Remove from the type data (not the DataReference) from the referenced lists of engd files
                    materialPropsFileMap.Remove(existingObject);
                }

                // There are changes to apply to the material/set of materials
                if (foundEqualObject)
                {
                    // Only inputs without a reusable model reach the generation step.
                    continue;
                }

                // Make sure the .fecdb file is generated
                // For this, it will be consulted the fecdb reader plugin on Workbench if the FEConsumer requires a Mechanical worker in order to generate the fecdb.
                var outputFecdbFile = Path.Combine(resourceFileInfo.DirectoryName ?? string.Empty, newObject.FecdbUniqueId ?? string.Empty, Path.ChangeExtension(newObject.FileName, ".fecdb"));
                var applicationSource = newObject.ApplicationSource;

                // The expected .fecdb path is transfer file directory, FecdbUniqueId, then
                // FileName with a .fecdb extension. For example, /t, u1 and mesh.cdb give
                // /t/u1/mesh.fecdb. A missing file is an error only when a consumer plugin exists
                // for the application source.
                if (FecdbFileShouldExistButHasNotBeenFound(applicationSource, outputFecdbFile))
                {
                    throw new FileNotFoundException(Message.Format("The input fecdb file was not found. The material generation from External Model failed."));
                }

                // Execute the file generator from the input file
                var outputFile = ExternalFileReference(context, ref newObject.SourceFile, extModelMaterialFile,
                    outputFileReference.Container.Name, newObject.FileIdentifier);
                // The converter reads the input file's location as the mesh input.
                var inputFilePath = DataModelHelper.GetProperty<string>(context, inputFileReference, "Location");
                var unitSystem = newObject.UnitSystem;
                // Runs the converter synchronously and throws if it produced no output file.
                GenerateMaterialFileForExternalModel(applicationSource, outputFile, inputFilePath, outputFecdbFile, unitSystem);

                // Read the new engd file and map to the relative engd files list
                List<DataReference> materialRefList;
                using (LockHelper.SuspendLocks(context))
                {
                    // The new file is read with locks suspended. The boolean is true only when the
                    // application source is one specific literal value. The returned references
                    // are recorded under the new model so that a later refresh can delete them.
                    materialRefList = ExternalModelReadMaterialsInvoker.InvokeAndWait(context, Container, outputFile, outputFileReference.Container.Name, newObject.FileIdentifier, applicationSource == "Abaqus", null, null);
                }
                materialPropsFileMap.Add(newObject, materialRefList);
            }
        }

        private static bool FecdbFileShouldExistButHasNotBeenFound(string applicationSource, string inputFecdbFilePath)
        {
            // The result is true only when the controller reports a consumer plugin for the
            // application source and the .fecdb file is absent.
            var consumer = new FEConsumerController();
            var consumerPluginIsEmbedded = consumer.GetHasConsumerPlugin(applicationSource);
            var inputFecdbFileDoesntExist = !File.Exists(inputFecdbFilePath); // trusting lower level code

            return consumerPluginIsEmbedded && inputFecdbFileDoesntExist;
        }

        private static void GenerateMaterialFileForExternalModel(string applicationSource, string outputFilePath, string inputMeshFilePath, string inputFecdbFilePath, string unitSystem = "MKS_STANDARD")
        {
            // Launches the converter through the launcher script in the aisol folder under the
            // install root environment variable (.workbench on Unix, workbench.bat elsewhere) and
            // waits for it to exit. Success is judged only by whether the output file exists
            // afterwards.
            string path = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName, EnvironmentVariableTarget.Process);
            if (path == null)
            {
                throw new InvalidOperationException(Message.Format("{0} environment variable not found", ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }
            // The converter executable is taken from the platform-specific bin directory.
            string converterPath = System.IO.Path.Combine(path, GetPlatformAisolBinPath(), "Melviren.FEParse.Console.exe");
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(path, "aisol", Environment.OSVersion.Platform == PlatformID.Unix ? ".workbench" : "workbench.bat"))
            {
                Arguments = " -cmd \"" + converterPath + "\" -material -config " + ConfigFileName + " -format " + QuoteArgument(applicationSource) + " -output " + QuoteArgument(outputFilePath) + " -inputmesh " + QuoteArgument(inputMeshFilePath) + " -inputfecdb " + QuoteArgument(inputFecdbFilePath) + " -unitsystem " + QuoteArgument(unitSystem),
                WorkingDirectory = "",
                UseShellExecute = false,
                CreateNoWindow = true
            };
            // Process.Start can return null, in which case the null-conditional call skips
            // waiting. WaitForExit has no timeout, and the exit code is not read.
            using (Process process = Process.Start(startInfo))
            {
                process?.WaitForExit();
            }
            if (!File.Exists(outputFilePath))
            {
                throw new InvalidOperationException(Message.Format("The material generation from External Model failed"));
            }
        }

        private static string QuoteArgument(string value)
        {
            // Strips every double quote, then wraps the value in quotes; null becomes an empty
            // quoted argument. For example, ab"c becomes "abc".
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }

        private static string GetPlatformAisolBinPath()
        {
            // The install root is read from the current process environment only, and is required.
            string installRoot = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName, EnvironmentVariableTarget.Process);
            if (installRoot == null)
            {
                throw new InvalidOperationException(Message.Format("{0} environment variable not found", ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }
            string path = Path.Combine(installRoot, "aisol", "bin");
            // Returns aisol/bin/linx64 under the root on Unix and aisol/bin/winx64 otherwise.
            return Path.Combine(path, (Environment.OSVersion.Platform != PlatformID.Unix) ? "winx64" : "linx64");
        }
    }
}
