/*
 * Deletes a material property, or only those of its data rows whose definition method and behavior
 * match a given pair, and keeps enough state to undo and redo the deletion. Execute locks the
 * property's container, chooses between whole-property and row deletion, captures the affected
 * data objects and their references on its first run, and hands off to DoExcludeMaterialProperty
 * or DoExcludeMaterialPropertyDatas. Redo repeats the choice against the current data and calls
 * the same helpers. Undo restores the captured data objects in their recorded order, re-adds a
 * wholly deleted property to its material, and reapplies suppression.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.UtilsHelper;

namespace Melmedex.EngineeringData.Commands
{
    /// <addInDocumentation>
    /// <summary>
    ///  <para>Deletes the material property.</para>
    /// </summary>
    /// <param name="Definition">
    ///  <para>The optional string to specify the material property definition.</para> 
    ///  <para>Some material properties are defined in different ways e.g. Thermal Expansion can be defined as 
    ///  Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
    /// </param>
    /// <param name="Behavior">
    ///  <para>The optional string to specify the material property behavior. </para>
    ///  <para>Behavior of some material properties can be specified in different ways e.g. Elasticity can be specified 
    ///  as Isotropic, Orthotropic or Anisotropic.</para>
    /// </param>
    /// </addInDocumentation>
    /// <inheritdoc/>
    [Command(Name = "DeleteMaterialProperty", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "Delete")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "Delete")]
    public class DeleteMaterialProperty : Melmedex.Core.Commands.ICommand
    {
        /// <param name="MaterialProperty">
        /// <inheritdoc cref="DeleteMaterialProperty"/>
        /// </param>
        [Parameter]
        public DataReference MaterialProperty;

        /// <summary>
        /// Keep track of the material property that was deleted, for Undo() purposes.
        /// </summary>
        IMaterialProperty undoProperty = null;
        /// <summary>
        /// Keep track of the material, from which the property was deleted, to assist with Undo().
        /// </summary>
        IMaterial undoMaterial = null;
        /// <summary>
        /// Keep track of the dataobjects contained in the material property.
        /// </summary>
        List<DataObject> undoDataObjs = null;
        /// <summary>
        /// Keep track of the data references of the dataobjects contained in the material property.
        /// </summary>
        List<DataReference> undoReferences = null;
        /// <summary>
        /// Record if the entity is already suppressed before property deletion.
        /// </summary>
        bool isSuppressed = false;
        /// <summary>
        /// Record if the whole property, rather than only some of its rows, was deleted.
        /// </summary>
        bool undoWholeProperty = false;
        
        /// <param name="Definition">
        /// <inheritdoc cref="DeleteMaterialProperty"/>
        /// </param>
        [Parameter(IsOptional = true, Default = "")]
        public string Definition;

        /// <param name="Behavior">
        /// <inheritdoc cref="DeleteMaterialProperty"/>
        /// </param>
        [Parameter(IsOptional = true, Default = "")]
        public string Behavior;

        /// <inheritdoc/>
        public void Execute(IFullContext context)
        {
            // Before the add-in has initialized, Execute returns without recording undo state, so
            // undoProperty stays null and a later Undo does nothing.
            if (!Addin.hasInitialized)
                return;

            if (MaterialProperty == null)
                throw new ArgumentNullException();

            // The container write lock is held across binding, the whole-or-rows choice, the undo
            // capture and the deletion; Redo and Undo take the same lock.
            using (LockingHelper.ContainerWriteLockAndGC(context, MaterialProperty.Container))
            {
                IMaterialProperty property = Util.TryBind<IMaterialProperty>(context, MaterialProperty);
                if (property == null)
                    throw new ArgumentNullException();

                // Suppression is read before anything is deleted, and Undo uses the flag to
                // suppress the restored property again.
                isSuppressed = Util.IsEntitySuppressed(context, MaterialProperty);

                // Stays true unless a differing row is found below, so a property with zero or one
                // row is always deleted whole, whatever Definition and Behavior are.
                bool deleteWholePropery = true;
                // Example: with Definition "A", Behavior "B" and rows ("A","B") and ("C","B"), the
                // second row differs, so only the ("A","B") row is deleted; if both rows were
                // ("A","B"), the whole property would be deleted.
                if (Definition != "" || Behavior != "")
                {
                    if (property.MaterialPropertyDatas.Count > 1)
                    {
                        foreach (IVariableTable dv in property.MaterialPropertyDatas)
                        {
                            if (Definition != dv.DefinitionMethod || Behavior != dv.Behavior)
                            {
                                deleteWholePropery = false;
                                break;
                            }
                        }
                    }
                }
                else if (property.MaterialPropertyDatas.Count > 1)
                {
                    // We should make sure the property only has 1 MaterialPropertyData with empty Definition and Behavior.
                    foreach (IVariableTable variable in property.MaterialPropertyDatas)
                    {
                        // With both parameters empty, any row that carries a definition or
                        // behavior keeps the property, and row deletion then removes only the rows
                        // whose definition and behavior equal the empty pair.
                        if (!string.IsNullOrEmpty(variable.DefinitionMethod) || !string.IsNullOrEmpty(variable.Behavior))
                        {
                            deleteWholePropery = false;
                            break;
                        }
                    }
                }

                // If undoProperty does not equal null, the command has already been executed.
                bool populateUndo = false;
                // Undo state is captured only on the first Execute, so repeated runs keep the
                // lists that describe the original deletion.
                if (undoProperty is null)
                {
                    undoProperty = property;
                    // The owner is looked up by container and property ID; if none is found,
                    // undoMaterial stays null and Undo later does nothing.
                    DataReference mat = Util.GetOwnerMaterial(context as IQueryContext, MaterialProperty.Container, property.ID);
                    if (mat != null)
                        undoMaterial = context.Project.Bind<IMaterial>(mat);
                    undoDataObjs = new List<DataObject>();
                    undoReferences = new List<DataReference>();
                    // Tells Undo whether to re-add the property to its material and repoint
                    // MaterialProperty at the restored object.
                    undoWholeProperty = deleteWholePropery;
                    populateUndo = true;
                }

                if (deleteWholePropery)
                {
                    if (populateUndo)
                    {
                        MaterialPropertyDataObject prop = context.Project.Bind<MaterialPropertyDataObject>(MaterialProperty);
                        // The property's own data object goes first and its children follow; Undo
                        // restores in this order and reads index 0 as the property's reference.
                        undoDataObjs.Add(prop);
                        undoDataObjs.AddRange(Util.GetChildDataObjects(context as IQueryContext, prop));
                        foreach (DataObject dataObj in undoDataObjs)
                        {
                            // undoReferences is built parallel to undoDataObjs, index for index,
                            // because Undo pairs the two lists by position.
                            undoReferences.Add(dataObj.GetDataReference());
                        }
                    }
                    // undoMaterial may be null here; the helper then looks up the owner material
                    // itself.
                    DoExcludeMaterialProperty(context, MaterialProperty, undoMaterial);
                }
                else
                {
                    if (populateUndo)
                    {
                        // Keep track of MaterialPropertyData and MaterialPropertyDataData DataObjects for undo.
                        foreach (IVariableTable variableTable in property.MaterialPropertyDatas)
                        {
                            // Rows are captured with the same exact match on definition and
                            // behavior that DoExcludeMaterialPropertyDatas uses to delete, so the
                            // captured rows are the deleted ones.
                            if (variableTable.DefinitionMethod == Definition && variableTable.Behavior == Behavior)
                            {
                                DataReference variableDataRef = DataModel.Addin.GetPropertyDataDataReference(variableTable);
                                MaterialPropertyDataDataObject variableDataObj = context.Project.Bind<MaterialPropertyDataDataObject>(variableDataRef);
                                undoDataObjs.Add(variableDataObj);
                                undoDataObjs.AddRange(Util.GetChildDataObjects(context as IQueryContext, variableDataObj));
                            }
                        }
                        foreach (DataObject dataObj in undoDataObjs)
                        {
                            undoReferences.Add(dataObj.GetDataReference());
                        }
                    }
                    DoExcludeMaterialPropertyDatas(context, MaterialProperty, undoMaterial, Definition, Behavior);
                }
            }
        }

        /// <summary>
        /// Removes each row of the property whose DefinitionMethod and Behavior both equal the
        /// given strings, through DeleteMaterialPropertyData.DoDeletePropertyData; nothing is
        /// removed when the ED container is not found.
        /// </summary>
        internal static void DoExcludeMaterialPropertyDatas(IFullContext context, DataReference propertyRef, IMaterial ownerMaterial, string Definition, string Behavior)
        {
            Util.TryBind<IMaterialProperty>(context, propertyRef);
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer edContainer = Util.GetEDContainer(context.Project, propertyRef.Container, false);

            if (edContainer != null)
            {
                IMaterialProperty matProp = Util.TryBind<IMaterialProperty>(context, propertyRef);
                int count = matProp.MaterialPropertyDatas.Count;
                for (int i = 0; i < count; i++)
                {
                    IVariableTable variableTable = matProp.MaterialPropertyDatas.Get(i);
                    if (variableTable.DefinitionMethod == Definition && variableTable.Behavior == Behavior)
                    {
                        DataReference variableDataRef = DataModel.Addin.GetPropertyDataDataReference(variableTable);
                        DeleteMaterialPropertyData.DoDeletePropertyData(context, variableDataRef, propertyRef);
                        // Stepping i and count back means that, when the deletion shrinks the
                        // collection, the entry now at slot i is tested next. Example: with
                        // matches at 0 and 1, deleting index 0 returns i to 0, so the former index
                        // 1 is checked instead of skipped.
                        --i;
                        --count;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the whole property: clears curve-fit and chart links to it and its rows, deletes
        /// its parameters and data object, removes it from its owner material, then rebuilds
        /// dependent charts and refreshes the material's property values.
        /// </summary>
        internal static void DoExcludeMaterialProperty(IFullContext context, DataReference drProperty, IMaterial ownerMaterial)
        {
            IMaterialProperty property = Util.TryBind<IMaterialProperty>(context, drProperty);
            // Chart keys that depend on the property are collected before anything is deleted,
            // because they are needed at the end to regenerate those charts after the property is
            // gone.
            List<MaterialPropertyKey> keys = GraphingManager.Instance.GetDependentChartKeys(context, drProperty);

            // Two owner lookups are kept: refMat, found from the property reference, goes to chart
            // regeneration; oldMatID, found by container and ID, supplies the owner when none was
            // passed and names the material data object refreshed at the end.
            var refMat = Util.GetOwnerMaterial(context as IQueryContext, drProperty);
            var oldMatID = Util.GetOwnerMaterial(context as IQueryContext, drProperty.Container, property.ID);
            if(ownerMaterial == null)
                ownerMaterial = context.Project.Bind<IMaterial>(oldMatID);

            Melmedex.Core.DataModel.DataObjects.DataObjectContainer edContainer = Util.GetEDContainer(context.Project, drProperty.Container, false);
            if (edContainer != null)
            {
                // The property's data object is found by the name part of its data identifier.
                var mpDataObject = edContainer.GetDataObject<MaterialPropertyDataObject>(drProperty.DataIdentifier.Name);

                CurveFitManager.Instance.RemoveFromDependents(context, mpDataObject.GetDataReference());
                GraphingManager.Instance.DeleteChartsForSourceData(context, mpDataObject.GetDataReference(), true);

                // Charts built from each row's data are removed too, not only those sourced from
                // the property itself.
                foreach (IVariableTable variableTable in property.MaterialPropertyDatas)
                {
                    DataReference variableDataRef = DataModel.Addin.GetPropertyDataDataReference(variableTable.ID);

                    if (variableDataRef != null)
                    {
                        GraphingManager.Instance.DeleteChartsForSourceData(context, variableDataRef, true);
                    }
                }

                CurveFitManager.Instance.DeleteCurveFitDataObject(context, mpDataObject.GetDataReference());
                // Parameters are deleted while the property and its rows can still be bound,
                // before the data object itself is deleted.
                DeleteMaterialPropertyParameters(context, drProperty);
                if (mpDataObject != null)
                {
                    // PrepareForDeletion runs on the container before the data object is removed
                    // from it.
                    mpDataObject.PrepareForDeletion(edContainer);
                    edContainer.DeleteDataObject(mpDataObject);
                }
            }

            // The property leaves the material's list even when no ED container was found; this
            // step is skipped only when no owner material is known.
            if (ownerMaterial != null)
                ownerMaterial.MaterialProperties.Remove(property);

            DependencyManager.ResetDependency(ownerMaterial);
            // Uses the keys gathered before deletion, since the property's dependents can no
            // longer be found through it.
            GraphingManager.Instance.RegenerateChartsForDependents(context, drProperty, refMat, keys);

            // The material's data object is refreshed so its property values reflect the removal.
            var refMatDataObject = Util.TryBind<MaterialDataObject>(context, oldMatID);
            if(refMatDataObject != null)
                refMatDataObject.RefreshPropertyValues();
        }

        /// <summary>
        /// This function deletes parameters associated with individual MaterialPropertyData records 
        /// under a MaterialProperty.
        /// </summary>
        public static void DeleteMaterialPropertyParameters(IProtectedContext context, DataReference propertyRef)
        {
            // When the property cannot be bound, no parameters are deleted.
            IMaterialProperty matProp = Util.TryBind<IMaterialProperty>(context, propertyRef);
            if (matProp != null)
            {
                foreach (IVariableTable variableTable in matProp.MaterialPropertyDatas)
                {
                    // Each row's reference is derived from its ID, and that row's parameters are
                    // removed through DeleteMaterialPropertyData.DeletePropertyDataParameters.
                    DataReference variableDataRef = DataModel.Addin.GetPropertyDataDataReference(variableTable.ID);
                    DeleteMaterialPropertyData.DeletePropertyDataParameters(context, variableDataRef);
                }
            }
        }

        /// <inheritdoc/>
        public void Redo(IFullContext context)
        {
            // Redo leaves all undo fields untouched and reuses the undoMaterial captured by the
            // first Execute.
            using (LockingHelper.ContainerWriteLockAndGC(context, MaterialProperty.Container))
            {
                bool deleteWholeProperty = true;
                // Redo repeats the whole-or-rows decision against the current data. With no
                // definition or behaviour given, it makes the same empty-row check that Execute
                // makes.
                if (Definition != "" || Behavior != "")
                {
                    IMaterialProperty property = Util.TryBind<IMaterialProperty>(context, MaterialProperty);
                    // Unlike Execute, which throws, Redo returns without deleting when the
                    // property cannot be bound.
                    if (property == null)
                        return;
                    if (property.MaterialPropertyDatas.Count > 1)
                    {
                        foreach (IVariableTable dv in property.MaterialPropertyDatas)
                        {
                            if (Definition != dv.DefinitionMethod || Behavior != dv.Behavior)
                            {
                                deleteWholeProperty = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    IMaterialProperty property = Util.TryBind<IMaterialProperty>(context, MaterialProperty);
                    if (property == null)
                        return;
                    if (property.MaterialPropertyDatas.Count > 1)
                    {
                        foreach (IVariableTable variable in property.MaterialPropertyDatas)
                        {
                            if (!string.IsNullOrEmpty(variable.DefinitionMethod) || !string.IsNullOrEmpty(variable.Behavior))
                            {
                                deleteWholeProperty = false;
                                break;
                            }
                        }
                    }
                }

                // The choice is made on current data, so it can differ from Execute's if the
                // property's rows changed in between.
                if (deleteWholeProperty)
                {
                    DoExcludeMaterialProperty(context, MaterialProperty, undoMaterial);
                }
                else
                {
                    DoExcludeMaterialPropertyDatas(context, MaterialProperty, undoMaterial, Definition, Behavior);
                }
            }
        }

        /// <inheritdoc/>
        public void Undo(IFullContext context)
        {
            // Undo does nothing unless the ED container exists and Execute captured both the
            // property and its owner material.
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer edContainer = Util.GetEDContainer(context.Project, MaterialProperty.Container, false);
            if (edContainer != null && undoProperty != null && undoMaterial != null)
            {
                using (LockingHelper.ContainerWriteLockAndGC(context, MaterialProperty.Container))
                {
                    // After a whole-property delete, the property is added back to the material
                    // before its data objects are restored.
                    if (undoWholeProperty)
                        undoMaterial.MaterialProperties.Add(undoProperty);
                    // Objects are restored in capture order, parent before children, each with the
                    // reference at the same index, and then registered again with
                    // AddDataReference.
                    for (int i = 0; i < undoDataObjs.Count; i++)
                    {
                        edContainer.UndoDeleteDataObject(undoDataObjs[i], undoReferences[i]);
                        DataModel.Addin.AddDataReference(undoDataObjs[i]);
                    }

                    // After a whole-property restore, MaterialProperty is pointed at the restored
                    // property data object's reference, which capture placed at index 0.
                    if (undoWholeProperty)
                        MaterialProperty = undoReferences[0];
                    if (isSuppressed)
                        SetSuppression.DoSuppression(context, MaterialProperty, true);

                    // A graphable data object is created for the restored property.
                    Addin.GraphingManager.CreateGraphableDataObject(context, MaterialProperty);
                }
            }
        }
    }
}
