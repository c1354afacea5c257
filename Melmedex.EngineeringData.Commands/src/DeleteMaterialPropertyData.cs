/*
 * Implements an undoable command that deletes one material property data table from its owning
 * material property, or the whole property when nothing else would be left. Execute validates the
 * request against the minimum-occurrence count and the index sequence. It then records undo state
 * in the private fields and either excludes the owning property through
 * DeleteMaterialProperty.DoExcludeMaterialProperty or deletes each collected table through
 * DoDeletePropertyData. Undo and Redo rely on the fields Execute filled, so Execute must have run
 * past its checks first. The static Invoke and Create helpers build a command with its single
 * argument set and hand it to a context.
 */
namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.Collections.Generic;
    using Melviren.ComponentSystem;
    using Melviren.TabularData;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.EngineeringData.UtilsHelper;
    using Melmedex.ParameterManager.Queries;
    using IEngineeringData = Melmedex.EngineeringData.Core;

    /// <summary>
    /// Deletes the material property data a property.
    /// This command is exposed with the <see cref="T:Melmedex.Core.DataSpecs.ExposureLevel.None" />
    /// meaning that it's not directly callable by scripts or GUI.
    /// </summary>
    /// <summary>
    /// <para>Deletes the material property data.</para>
    /// </summary>
    [Command("DeleteMaterialPropertyData", Exposure = ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "Delete")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "Delete")]
    public class DeleteMaterialPropertyData : ICommand
    {
        
        /// <summary>
        /// Reference to the property data to delete; Execute throws ArgumentNullException when it
        /// is null and takes its container for locking and lookup.
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;

        public bool _IsArgListProcessed_;

        private List<string> _argumentsList_;
        
        /// <param name="context">The context to execute in.</param>
        /// <summary>
        /// <para>Executes the command in the given context.</para>
        /// </summary>
        public void Execute(IFullContext context) {
            // Returns before any undo state is recorded when the addin is not initialized, so the
            // command does nothing.
            if (Addin.hasInitialized != true)
            {
                return;
            }
            
            if (this.MaterialPropertyData == null)
            {
                throw new System.ArgumentNullException();
            }
            // The container write lock is held for the whole validation and deletion, so the
            // sibling lists read below cannot change between the checks and the removal.
            using (LockingHelper.ContainerWriteLockAndGC(context, this.MaterialPropertyData.Container))
            {
                IEngineeringData::IVariableTable deleteData = Util.TryBind<IEngineeringData::IVariableTable>(context, this.MaterialPropertyData);
                if (deleteData == null)
                {
                    throw new System.ArgumentNullException();
                }
                // A data entity suppressed for editing is left untouched and the command returns
                // without recording undo state.
                if (Util.IsEntitySuppressedForEditing(context, MaterialPropertyData))
                {
                    return;
                }

                DataReference ownerProperty = null;
                // The owning property is resolved from the container and the table's ID;
                // ownerPropertyCls supplies the sibling list used by both checks below.
                ownerProperty = Util.GetOwnerProperty(context, this.MaterialPropertyData.Container, deleteData.ID);
                IMaterialProperty ownerPropertyCls = Util.TryBind<IMaterialProperty>(context, ownerProperty);
                //do not delete property if we're below minOccurrence (only if there is an index)
                string indexPart;
                // typeName is compared against every sibling's trimmed name, and indexPart is
                // later parsed as an integer position in the sequence.
                string typeName = IEngineeringData::Util.GetTrimmedString(deleteData.TypeName, deleteData.AppendFormat, out indexPart);
                if (string.IsNullOrEmpty(indexPart)) //if there is no index there's there is only one property data
                {
                    indexPart = "1";
                }
                if (deleteData.MinOccurrences > 0)
                {
                    //check how many property datas are there
                    int similarPropertiesCount = 0;
                    // Siblings are counted by trimmed type name alone, so entries with different
                    // qualifiers still count toward the minimum.
                    foreach (IVariableTable propData in ownerPropertyCls.MaterialPropertyDatas)
                    {
                        string propDataTypeName = IEngineeringData::Util.GetTrimmedString(propData.TypeName, propData.AppendFormat, out string _);
                        if (propDataTypeName == typeName)
                        {
                            similarPropertiesCount++;
                        }
                    }

                    // Example: MinOccurrences 1 with two siblings of the same type gives count 2
                    // and the deletion goes on; with only one sibling, count 1 is not above 1 and
                    // IndexOutOfRangeException is thrown.
                    if (similarPropertiesCount <= deleteData.MinOccurrences)
                    {
                                    throw new System.IndexOutOfRangeException(
                                        Locale.PropertyDataMinOccurrenceReached(ownerPropertyCls.TypeName, deleteData.MinOccurrences, deleteData.TypeName));
                    }
                }
                // The sequence check runs only when the type allows a varying number of entries,
                // that is when MinOccurrences differs from MaxOccurrences.
                if(!string.IsNullOrEmpty(indexPart) && deleteData.MinOccurrences != deleteData.MaxOccurrences)
                {                    
                    //find the list with the same type-same quantifiers 
                    List<int> indexedQdoubleDataPropertyList = new List<int>();
                    foreach (IVariableTable propData in ownerPropertyCls.MaterialPropertyDatas)
                    {
                        string propDataIndexStr;
                        string propDataTypeName = IEngineeringData::Util.GetTrimmedString(propData.TypeName, propData.AppendFormat, out propDataIndexStr);
                        if (string.IsNullOrEmpty(propDataIndexStr)) //if there is no index there's there is only one property data
                        {
                            propDataIndexStr = "1";
                        }
                        // Only siblings with the same trimmed type and an equal qualifier
                        // collection belong to the same numbered sequence.
                        if (propDataTypeName == typeName && deleteData.QualifierColl.Equals(propData.QualifierColl))
                        {
                            // An index that is missing counts as 1, and any non-numeric index
                            // makes int.Parse throw FormatException.
                            indexedQdoubleDataPropertyList.Add(int.Parse(propDataIndexStr, System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                    indexedQdoubleDataPropertyList.Sort();
                    // After sorting, the last element is the highest index in the sequence.
                    int lastIndex = indexedQdoubleDataPropertyList[indexedQdoubleDataPropertyList.Count - 1];
                    // Example: siblings indexed 1, 2 and 3; deleting index 3 passes, deleting
                    // index 2 throws, so entries are removed from the end of the sequence.
                    if (int.Parse(indexPart, System.Globalization.CultureInfo.InvariantCulture) != lastIndex)
                    {
                        throw new System.Exception(Melmedex.Core.Locale.Message.Format("Only the last property data in the sequence can be deleted.", ""));
                    }
                }

                // Undo state is created only after validation passes, so a rejected request leaves
                // these fields as they were.
                undoPropertyData = new List<IEngineeringData::IVariableTable>();
                undoProperty = Util.TryBind<IMaterialProperty>(context, ownerProperty);
                container = Util.GetEDContainer(context.Project, this.MaterialPropertyData.Container, false);
                undoDataObjs = new List<DataObject>();
                undoReferences = new List<DataReference>();

                // Stays true only if every table of the property is collected for deletion; then
                // the whole property is excluded instead of single tables being deleted.
                hasPropertyRemoved = true;

                // With one table or none, only the requested table is collected and
                // hasPropertyRemoved stays true, so removing the last table removes the property.
                if (undoProperty.MaterialPropertyDatas.Count > 1)
                {
                    // When deleting a table in a table format, it may contain the active table of other tables as well, we need
                    // to remove the dependent tables also.
                    IQualifier activeTableQualifier = deleteData.GetQualifierByName("Active Table");
                    // Each table is either collected because it depends on the deleted table's
                    // active table, collected because it matches type and qualifiers, or kept, and
                    // keeping any table clears hasPropertyRemoved.
                    foreach (IEngineeringData::IVariableTable table in undoProperty.MaterialPropertyDatas)
                    {
                        if (activeTableQualifier is object)
                        {
                            IQualifier qual = table.GetQualifierByName("Table");
                            if (qual is object)
                            {
                                // A table whose Table qualification is one of the options of the
                                // deleted table's Active Table qualifier is collected even if its
                                // type name differs.
                                if (activeTableQualifier.QualificationOptions.Contains(qual.Qualification))
                                {
                                    undoPropertyData.Add(table);

                                    continue;
                                }
                            }
                        }

                        // IsSameTypeName and a qualifier collection equal to the deleted table's
                        // decide whether a table is collected with it.
                        if (!IEngineeringData::VariableTable.IsSameTypeName(table, deleteData.TypeName) ||
                            !table.QualifierColl.Equals(deleteData.QualifierColl))
                        {
                            hasPropertyRemoved = false;
                        }
                        else
                        {
                            undoPropertyData.Add(table);
                        }
                    }
                    
                }
                else
                {
                    undoPropertyData.Add(deleteData);
                }
                
                if (hasPropertyRemoved)
                {
                    // For a whole-property removal, isSuppressed[0] records the owning property's
                    // suppression, which Undo reads back.
                    isSuppressed.Add(Util.IsEntitySuppressed(context, ownerProperty, false));
                    ownerMaterialRef = Util.GetOwnerMaterial(context, this.MaterialPropertyData.Container, undoProperty.ID);
                    IMaterial ownerMaterialCls = Util.TryBind<IMaterial>(context, ownerMaterialRef);
                    MaterialPropertyDataObject MaterialPropertyDataObjectContainer = context.Project.Bind<MaterialPropertyDataObject>(ownerProperty);
                    // The property data object is added first, so undoReferences[0] is the
                    // property's reference in the case Undo uses to suppress and rebuild graphs.
                    undoDataObjs.Add(MaterialPropertyDataObjectContainer);
                    undoDataObjs.AddRange(Util.GetChildDataObjects(context, MaterialPropertyDataObjectContainer));
                    // undoReferences is filled in the same order as undoDataObjs; Undo pairs them
                    // by index.
                    foreach (DataObject dataObj in undoDataObjs)
                    {
                        undoReferences.Add(dataObj.GetDataReference());
                    }

                    // Excludes the whole property from its material; the return skips the
                    // per-table deletion below.
                    DeleteMaterialProperty.DoExcludeMaterialProperty(context, ownerProperty, ownerMaterialCls);
                    return;
                }

                // Each collected table whose reference is null or no longer alive is skipped and
                // nothing is recorded for it.
                foreach (IVariableTable propertyData in undoPropertyData)
                {
                    DataReference dr = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propertyData);
                    if (dr != null && dr.IsAlive)
                    {
                        // One suppression flag is appended for each table actually deleted, in the
                        // order of undoPropertyData.
                        isSuppressed.Add(Util.IsEntitySuppressed(context, dr, false));
                        EngineeringData.DataModel.VariableTableDataObject VariableTableDataObjectContainer = context.Project.Bind<EngineeringData.DataModel.VariableTableDataObject>(dr);
                        List<DataObject> propertyDataObjects = new List<DataObject>();
                        propertyDataObjects.Add(VariableTableDataObjectContainer);
                        propertyDataObjects.AddRange(Util.GetChildDataObjects(context, VariableTableDataObjectContainer));
                        foreach (DataObject dataObj in propertyDataObjects)
                        {
                            undoDataObjs.Add(dataObj);
                            undoReferences.Add(dataObj.GetDataReference());
                        }
                        // The owning property is passed in so DoDeletePropertyData does not
                        // resolve it again for every table.
                        DoDeletePropertyData(context, dr, ownerProperty);
                    }
                }
            }
        }

        /// <param name="context">The context that is requesting we delete the given property data.</param>
        /// <param name="drPropertyData">The property data that will be deleted.</param>
        /// <param name="drProperty">
        ///   <para>The provided property being deleted from. This may be null and will be sourced from the
        /// <c>drPropertyData</c> parameter if not provided.</para>
        /// </param>
        internal static void DoDeletePropertyData(IFullContext context, DataReference drPropertyData, DataReference drProperty) 
        {
            // Removes one property data table and cleans up everything tied to it: parameters,
            // charts, curve fits, its data object, its entry in the property's list, active
            // qualifiers, unloading limits and dependencies. When drProperty is null it is looked
            // up from the data's container and ID, but only if the container is found.
            IEngineeringData::IVariableTable propertyData = Util.TryBind<IEngineeringData::IVariableTable>(context, drPropertyData);
            string propertyDataName = drPropertyData.DataIdentifier.Name;

            // The dependent chart keys and the owning material are captured before anything is
            // removed and passed to RegenerateChartsForDependents at the end.
            List<MaterialPropertyKey> graphChartKeys = GraphingManager.Instance.GetDependentChartKeys(context, drPropertyData);
            DataReference drMaterial = Util.GetOwnerMaterial(context, drPropertyData);

            DataObjectContainer container = Util.GetEDContainer(context, drPropertyData.Container, false);
            // When no container is found, parameters, charts, curve fits and the data object are
            // not cleaned, and drProperty stays as passed.
            if( container is object)
            {
                if (drProperty == null)
                {
                    drProperty = Util.GetOwnerProperty(context, drPropertyData.Container, propertyData.ID);
                }
                // The data object is looked up by the reference's data identifier name, and is
                // deleted only if it exists.
                MaterialPropertyDataDataObject MaterialPropertyDataDataObjectContainer = container.GetDataObject<MaterialPropertyDataDataObject>(drPropertyData.DataIdentifier.Name);

                // Quickly deal with parameterization...
                DeletePropertyDataParameters(context, drPropertyData);
                GraphingManager.Instance.DeleteChartsForSourceData(context, drPropertyData, true);

                // Curve Fit Cleanup...
                CurveFitManager.Instance.DeleteCurveFitDataObject(context, drPropertyData);

                // PrepareForDeletion is called on the container before DeleteDataObject removes
                // the object from it.
                if (MaterialPropertyDataDataObjectContainer != null)
                {
                    ((EngineeringData.DataModel.VariableTableDataObject)MaterialPropertyDataDataObjectContainer).PrepareForDeletion(container);
                    container.DeleteDataObject(MaterialPropertyDataDataObjectContainer);
                }
            }

            IMaterialProperty idrProperty = Util.TryBind<IMaterialProperty>(context, drProperty);

            // When the property cannot be bound, the list removal and active qualifier update are
            // skipped.
            if (idrProperty is object)
            {
                idrProperty.MaterialPropertyDatas.Remove(propertyData);

                // MS30256: Active MaterialPropertyData changes when slider is moved
                // update the active qualifiers to the next (if there is any)
                if (idrProperty.DefinitionMethod == propertyData.DefinitionMethod &&
                    idrProperty.Behavior == propertyData.Behavior)
                {
                    // Set to false as soon as any remaining table matches the property's
                    // DefinitionMethod and Behavior; it stays true only when none does.
                    bool hasNextPropertyData = true;

                    foreach (IVariableTable mpd in idrProperty.MaterialPropertyDatas)
                    {
                        if (idrProperty.DefinitionMethod == mpd.DefinitionMethod &&
                            idrProperty.Behavior == mpd.Behavior)
                        {
                            hasNextPropertyData = false;
                            break;
                        }
                    }

                    if (hasNextPropertyData)
                    {
                        //get the first qualifier and update the material property
                        IVariableTable VTcls = idrProperty.MaterialPropertyDatas.Get(0);
                        if (VTcls != null)
                        {
                            (idrProperty as MaterialPropertyClass).SetActiveQualifierColl(VTcls.QualifierColl);
                        }
                    }
                }
            }

            // The unloading limits are adjusted only for a property whose type name is Linear
            // Unloading.
            if (idrProperty is object && idrProperty.TypeName == "Linear Unloading")
            {
                // Count the number of linear unloading properties
                int nLinearUnloadingProperties = 0;

                // The counter stops at the first remaining table of the removed table's type, so
                // it ends as 0 or 1, and 0 means none of that type remain.
                foreach (IMaterialPropertyData materialPropertyData in idrProperty.MaterialPropertyDatas)
                {
                    if (materialPropertyData.TypeName == propertyData.TypeName)
                    {
                        if (++nLinearUnloadingProperties > 0)
                        {
                            break;
                        }
                    }
                }

                if (nLinearUnloadingProperties == 0) // There aren't any more linear unloading properties
                {
                    if (propertyData.TypeName == "Linear Unloading")
                    {
                        // Change MaxOccurrences of the Nonlinear Unloading MatuerialPropertyData from 0 to 100
                        IMaterialPropertyData nonlinearUnloadingPropertyData = Util.GetPropertyData(Addin.masterMaterial,
                            drProperty.BaseName, "Nonlinear Unloading", null);

                        if (nonlinearUnloadingPropertyData is object)
                            nonlinearUnloadingPropertyData.MaxOccurrences = 100;
                    }
                    else if (propertyData.TypeName == "Nonlinear Unloading")
                    {
                        // Change MaxOccurrences of the Linear Unloading MatuerialPropertyData from 100 to 1
                        IMaterialPropertyData linearUnloadingPropertyData = Util.GetPropertyData(Addin.masterMaterial,
                            drProperty.BaseName, "Linear Unloading", null);

                        if (linearUnloadingPropertyData is object)
                            linearUnloadingPropertyData.MaxOccurrences = 1;
                    }
                }
            }

            // Charts that depended on the deleted data are regenerated from the keys captured at
            // the start.
            GraphingManager.Instance.RegenerateChartsForDependents(context, drPropertyData, drMaterial, graphChartKeys);

            // Cleanup data dependency associations (to anything else in engineering data...)
            Util.RemoveDataDependencies(context, drProperty, propertyData);

            // When the property's data object can be bound, its displayed values are refreshed
            // after the change.
            MaterialPropertyDataObject PropertyDataObjectContainer = Util.TryBind<MaterialPropertyDataObject>(context, drProperty);

            if (PropertyDataObjectContainer != null)
            {
                PropertyDataObjectContainer.RefreshPropertyValues();
            }
        }

        /// <param name="context">The protected context the request should be invoked by.</param>
        /// <param name="variableTableRef">Data reference to variable table being removed.</param>
        /// <summary>
        /// <para>Deletes any parameters associated with the property data itself.</para>
        /// </summary>
        public static void DeletePropertyDataParameters(IProtectedContext context, DataReference variableTableRef) {
            // For each dependent data variable, checks which of its properties are parameterized
            // and unassigns them through Util.DoParameterize with its last argument true.
            IVariableTable vt = Util.TryBind<IVariableTable>(context, variableTableRef);

            foreach (IDataVariable dv in vt.Dependents) {
                DataReference drDataVar = EngineeringData.DataModel.Addin.GetVariableDataReference(dv);
                bool parameterizedParameterValue = false;
                bool parameterizedScale = false;
                bool parameterizedOffset = false;

                // Only the parameterization queries run with locks suspended; the unassign calls
                // below run after the using block ends.
                using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context)) {
                    // A variable with zero or one datum is checked for ParameterValue; one with
                    // more data is checked for Scale and Offset instead.
                    if (dv.DatumColl.Count == 0 || dv.DatumColl.Count == 1)
                        parameterizedParameterValue = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, drDataVar, "ParameterValue");
                    else {
                        parameterizedScale = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, drDataVar, "Scale");
                        parameterizedOffset = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, drDataVar, "Offset");
                    }
                }

                // Unassigning is skipped entirely for variables with nothing parameterized.
                if (parameterizedParameterValue || parameterizedScale || parameterizedOffset) {
                    // We're going to remove parameters associated with this property
                    // First, try and unassign the parameters
                    if (parameterizedParameterValue)
                        Util.DoParameterize(context, variableTableRef, drDataVar, "ParameterValue", true);

                    if (parameterizedScale)
                        Util.DoParameterize(context, variableTableRef, drDataVar, "Scale", true);

                    if (parameterizedOffset)
                        Util.DoParameterize(context, variableTableRef, drDataVar, "Offset", true);
                }
            }
        }

        /// <param name="context">The context to execute in.</param>
        /// <summary>
        /// <para>Executes the undo operation in the given context.</para>
        /// </summary>
        public void Undo(IFullContext context) {
            // Restores what Execute removed, under the same container write lock, using the fields
            // Execute recorded. The container field must have been set by Execute; the lock is
            // taken on its ContainerReference.
            using (LockingHelper.ContainerWriteLockAndGC(context, this.container.ContainerReference))
            {
                // For a whole-property removal, the property is added back to its material, its
                // data objects are restored, and the method returns before the per-table path.
                if (hasPropertyRemoved)
                {
                    IMaterial idrOwnerMaterial = context.Project.Bind<IMaterial>(ownerMaterialRef);
                    idrOwnerMaterial.MaterialProperties.Add(undoProperty);

                    // Each data object is restored with the reference recorded at the same index,
                    // then registered again through AddDataReference.
                    for (int i = 0; i < undoDataObjs.Count; ++i)
                    {
                        container.UndoDeleteDataObject(undoDataObjs[i], undoReferences[i]);
                        EngineeringData.DataModel.Addin.AddDataReference(undoDataObjs[i]);
                    }

                    // isSuppressed[0] holds the owning property's earlier suppression, which is
                    // reapplied to undoReferences[0], the property's reference.
                    if (isSuppressed.Count > 0 && isSuppressed[0])
                        SetSuppression.DoSuppression(context, undoReferences[0], true);

                    Addin.GraphingManager.CreateGraphableDataObject(context, undoReferences[0]);

                    return;
                }

                // Data objects of every deleted table are restored before the tables are put back
                // into the property's list.
                for (int i = 0; i < undoDataObjs.Count; ++i)
                {
                    container.UndoDeleteDataObject(undoDataObjs[i], undoReferences[i]);
                    EngineeringData.DataModel.Addin.AddDataReference(undoDataObjs[i]);
                }

                // Suppression flags are matched to tables by index, and the Count check skips
                // tables without a recorded flag.
                for (int i = 0; i < undoPropertyData.Count; ++i)
                {
                    IVariableTable variableTable = undoPropertyData[i];

                    undoProperty.MaterialPropertyDatas.Add(variableTable);

                    if (isSuppressed.Count > i && isSuppressed[i])
                        SetSuppression.DoSuppression(context, EngineeringData.DataModel.Addin.GetPropertyDataDataReference(variableTable), true);
                }

                for (int i = 0; i < undoReferences.Count; ++i)
                    Addin.GraphingManager.CreateGraphableDataObject(context, undoReferences[i]);

                // The parameter is pointed at the first restored reference, the deleted table's
                // data object, so a later Redo or Execute targets the restored object.
                MaterialPropertyData = undoReferences[0];
            }
        }

        /// <param name="context">The context to execute in.</param>
        /// <summary>
        /// <para>Executes the redo operation in the given context.</para>
        /// </summary>
        public void Redo(IFullContext context) {

            // Repeats the deletion from recorded state without revalidating: the owning property
            // is found again from the first recorded table's ID.
            DataReference drProperty = null;
            using (LockingHelper.ContainerWriteLockAndGC(context, this.container.ContainerReference))
            {
                drProperty = Util.GetOwnerProperty(context, this.container.ContainerReference, undoPropertyData[0].ID);

                if (hasPropertyRemoved)
                {
                    // The whole-property case excludes the property again and passes null for the
                    // owning material.
                    DeleteMaterialProperty.DoExcludeMaterialProperty(context, drProperty, null);
                    return;
                }

                foreach (IVariableTable propertyData in undoPropertyData)
                {
                    // References are looked up by ID because the data objects were recreated by
                    // Undo.
                    DataReference dr = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propertyData.ID);
                    DoDeletePropertyData(context, dr, drProperty);
                }
            }
        }

        /// <summary>
        /// Builds a command with its argument set and queues it on the given context without
        /// waiting.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return context.InvokeAsync((ICommandBase)command);
        }

        /// <summary>
        /// Marks the invocation as waited for and blocks until the command finishes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        /// <summary>
        /// Like the plain waiting call, but the configuration also carries the progress monitor.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            // The configuration is cloned before WillBeWaitedFor is set, so the caller's
            // configuration object is not modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        /// <summary>
        /// Variants without a context argument invoke on CurrentContext.AsCommandContext.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        public static void InvokeAndWait(DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            // Cloned for the same reason as the context overload: the caller's configuration keeps
            // its own WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        /// <summary>
        /// Returns a command with no argument set; Execute throws ArgumentNullException unless
        /// MaterialPropertyData is assigned.
        /// </summary>
        public static DeleteMaterialPropertyData Create()
        {
            return new DeleteMaterialPropertyData();
        }

        public static DeleteMaterialPropertyData Create(DataReference MaterialPropertyData)
        {
            DeleteMaterialPropertyData command = new DeleteMaterialPropertyData();
            command.SetMaterialPropertyData(MaterialPropertyData);
            return command;
        }

        /// <summary>
        /// Assigns the argument and records its name in the specified-argument list; each call
        /// appends the name again, and returning this allows chaining.
        /// </summary>
        public DeleteMaterialPropertyData SetMaterialPropertyData(DataReference new_MaterialPropertyData)
        {
            MaterialPropertyData = new_MaterialPropertyData;
            _arguments_.Add("MaterialPropertyData");
            return this;
        }

        /// <summary>
        /// Runs this already configured instance on the given context and blocks until it finishes.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        /// <summary>
        /// The progress monitor is passed first and the context second, the reverse of the static
        /// overloads.
        /// </summary>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        /// <summary>
        /// The getter returns null until the setter or SetMaterialPropertyData creates the list;
        /// the setter copies the given sequence into a new list.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// An empty parameter name returns the command summary, any other name returns null, and a
        /// null name throws NullReferenceException on Length.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Deletes the material property data.</para>\r\n </summary>";
            }
            return null;
        }

        /// <summary>
        /// Creates the argument list on first use so SetMaterialPropertyData can always append to
        /// it.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        /// <summary>
        /// Suppression flags captured by Execute: one for the owning property in the whole-property
        /// case, otherwise one per deleted table; Execute appends and does not clear them.
        /// </summary>
        private List<bool> isSuppressed = new List<bool>();
        private IMaterialProperty undoProperty;
        private DataReference ownerMaterialRef;
        /// <summary>
        /// Chooses between the whole-property path and the per-table path in Execute, Undo and
        /// Redo.
        /// </summary>
        private bool hasPropertyRemoved = false;
        /// <summary>
        /// Tables collected by Execute; Redo resolves the owning property from the first entry's
        /// ID.
        /// </summary>
        private List<IVariableTable> undoPropertyData;
        private DataObjectContainer container;
        /// <summary>
        /// Data objects removed by Execute, kept index-aligned with undoReferences so Undo can
        /// restore each with its original reference.
        /// </summary>
        private List<DataObject> undoDataObjs;
        private List<DataReference> undoReferences;
    }
}
