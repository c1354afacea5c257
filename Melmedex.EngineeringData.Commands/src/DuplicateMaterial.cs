/*
 * Copies a material into a target engineering-data container and returns a reference to the copy.
 * Execute checks that the add-in is initialized and that both arguments are set, takes write locks
 * on the source and target containers, and calls DoDuplicateMaterial. DoDuplicateMaterial adds a
 * new material to the target library and clones the source into it. It then gives the copy a fresh
 * unique-id guid and a unique name, adjusts its source bookkeeping by container type, and copies
 * suppression, parameterization and curve fits. The returned reference is kept in undoMaterial, so
 * Undo and Redo depend on an earlier Execute having set Material, TargetContainer and that field.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.ParameterManager.Queries;
using Melmedex.EngineeringData.Utilities;

using Melmedex.EngineeringData.Utilities.Locking;
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <summary>
    /// Duplicates the data in this material and returns a new material.  The name of the new material will be
    /// appended with a numerical value to make it unique.
    /// </summary>
    /// </summary>
    [Command("DuplicateMaterial", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "Duplicate")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "Duplicate")] // For back ward compatibilty with V2 journal's
    public class DuplicateMaterial : ICommand, IUndoRedo
    {
        /// <summary>
        /// The material data reference of the material to duplicate.
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// The duplicated material will be added to this container.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference TargetContainer;

        /// <summary>
        /// The material data reference of the duplicated material.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "matl")]
        public Output<DataReference> targetObject;

        /// <summary>
        /// Reference to the copy made by the latest Execute or Redo, which Undo hands to
        /// DeleteMaterial.DoDeleteMaterial. It is null if DoDuplicateMaterial found no target
        /// container and returned null.
        /// </summary>
        private DataReference undoMaterial;

        void ICommand.Execute(IFullContext context)
        {
            // Before initialization the command silently does nothing, so targetObject is not set
            // and undoMaterial keeps its previous value.
            if ( !Addin.hasInitialized ) 
                return;

            // Checked before locking because Material.Container is read to choose the first lock.
            if (Material == null || TargetContainer == null)
                throw new ArgumentNullException();
            
            // Both locks are held for the whole duplication and released before the output is set.
            // The source lock comes from LockHelper, and the target lock comes from LockingHelper,
            // which also involves GC according to its name.
            using (LockHelper.ContainerWriteLock(context, Material.Container))
            using (LockingHelper.ContainerWriteLockAndGC(context, TargetContainer))
            {
                // This bind only checks that the reference resolves to a material; the bound
                // object is discarded and DoDuplicateMaterial binds the reference again.
                IMaterial sourceMaterial = Util.TryBind<IMaterial>(context, Material);
                if (sourceMaterial == null)
                    throw new ArgumentNullException();
                // Passing false, false selects the plain mtl.Clone path in DoDuplicateMaterial.
                undoMaterial = DoDuplicateMaterial(context, Material, TargetContainer, false, false);
            }
            // targetObject is optional, so the result is written only when a caller supplied an
            // output; the written value may be null.
            if (targetObject != null)
            {
                targetObject.Set(undoMaterial);
            }
        }

        /// <summary>
        /// Add a duplicate material in the specified project and container
        /// </summary>
        internal static DataReference DoDuplicateMaterial(IFullContext context, DataReference srcMaterialRef, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference targetContainer, bool duplicateCell, bool replaceCell)
        {
            // If the target container cannot be resolved, the method returns null before anything
            // is created.
            EDContainer container = Util.GetEDContainer(context.Project, targetContainer, false);
            if (container == null)
                return null;

            // Get the source material
            var hSourceMaterial = Util.TryBind<IMaterial>(context, srcMaterialRef);

            IMaterial mtl = null;
            // The new, still empty material is added to the target library before cloning, so
            // every later step edits an entry that already belongs to the library.
            mtl = container.Library.GetMaterials().AddNew();
            // The unique name is computed after AddNew, while the new entry is already in the
            // collection. It starts from the formatted display name of the source.
            string uniqueName = container.Library.GetMaterials().GetUniqueName(Message.Format(hSourceMaterial.DisplayName));

            // Duplicate the material
            if (duplicateCell)
            {
                // duplicateCell is checked first, so when both flags are true the
                // previous-transfer-ID clone wins and replaceCell is ignored.
                UtilHelper.CloneMaterialWithPreviousTransferID(mtl, hSourceMaterial);
            }
            else if (replaceCell)
            {
                UtilHelper.CloneMaterialWithDataTransferID(mtl, hSourceMaterial);
            }
            else
            {
                // This branch is the path taken by Execute and Redo.
                mtl.Clone(hSourceMaterial);
            }

            // Need to create a new UniqueID for the Material, as cloning creates the same UniqueID in both Materials
            IMaterialProperty matUniqueIdproperty = mtl.GetPropertyByType("Material Unique Id");
            // If any link in this chain is missing (the property, its data, or the "guid"
            // qualifier), the cloned id is left unchanged without any error.
            if (matUniqueIdproperty != null)
            {
                IMaterialPropertyData matUniqueIdPropertyData = matUniqueIdproperty.GetMaterialPropertyDataByType("Material Unique Id", String.Empty, String.Empty);
                if (matUniqueIdPropertyData != null)
                {
                    QualifierClass item = matUniqueIdPropertyData.QualifierColl.GetByName("guid") as QualifierClass;
                    if (item != null)
                    {
                        // Assign a new Guid
                        item.Qualification = Guid.NewGuid().ToString();
                    }
                }
            }

            // The names are compared after formatting, and the copy is renamed only when they
            // differ. DisplayName and NameInSource are updated together so they match.
            if (uniqueName != Message.Format(mtl.DisplayName))
            {
                mtl.DisplayName = uniqueName;
                mtl.NameInSource = uniqueName;
            }

            // The container types of source and target pick one of three bookkeeping cases below.
            // Types that match none of the listed strings fall through to the same-container
            // check.
            string sourceContainerType = context.Project.GetContainerType(srcMaterialRef.Container);
            string targetContainerType = context.Project.GetContainerType(targetContainer);

            // Copying from a project container into the favorite library clears the copy's source
            // and NameInSource. It also points the original material's unique source at the
            // library container's Source, so the original is changed as well.
            if (sourceContainerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data" && targetContainerType == "ignore:Engineering Data Favorite Library")
            {
                mtl.UniqueSource(context, string.Empty);
                mtl.NameInSource = string.Empty;
                hSourceMaterial.UniqueSource(context, container.Source);

            }
            else if (targetContainerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                // When the target is a project container, the copy's source is taken from the
                // favorite item for a favorite-items source, or from the library container for a
                // favorite-library source. Any other source type leaves the source untouched.
                if (sourceContainerType == "ignore:Engineering Data Favorite Items Container")
                    mtl.UniqueSource(context, Addin.Favorite.GetItem(srcMaterialRef).Source);
                else if (sourceContainerType == "ignore:Engineering Data Favorite Library")
                {
                    // The source container is resolved with the same helper used for the target
                    // container.
                    var sourceContainer = Util.GetEDContainer(context.Project, srcMaterialRef.Container, false);
                    mtl.UniqueSource(context, sourceContainer.Source);
                }

            }
            else
            {
                if(srcMaterialRef.Container == targetContainer)
                  mtl.NameInSource = mtl.DisplayName;// it will set equal to display name in case the source and target container are same
            }

            // The reference is built after naming and source setup, and before the copy steps that
            // work on its properties.
            DataReference dataRef = (new MaterialDataObject(mtl, container)).GetDataReference();

            //Create a new graphable data object for this material
            Addin.GraphingManager.CreateGraphableDataObject(context, mtl);

            // Suppression, parameters and curve fits are copied in this order, and the dependency
            // reset for the copy runs last, with null as its second argument.
            DuplicateSuppression(context, mtl, hSourceMaterial);
            DuplicateParameters(context, mtl, hSourceMaterial);
            DuplicateCurveFits(context, mtl, hSourceMaterial);
            DependencyManager.ResetDependency(mtl, null);
            return dataRef;
        }

        /// <summary>
        /// Does nothing if either material is null; otherwise the CurveFitManager singleton does
        /// the copying.
        /// </summary>
        static void DuplicateCurveFits(IFullContext context, IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            if (sourceMaterial == null || targetMaterial == null)
                return;

            CurveFitManager.Instance.DuplicateCurFits(context, targetMaterial, sourceMaterial);
        }

        /// <summary>
        /// <summary>
        /// Based on source materials suppress state, Suppress states of the target material will be mapped.
        /// Also Suppress states of each property and data in the source material will be copied over the target material.
        /// </summary>
        /// </summary>
        internal static void DuplicateSuppression(IFullContext context, IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            if (sourceMaterial == null || targetMaterial == null)
                return;

            // Only a suppressed state is carried over. An unsuppressed source leaves the target's
            // material-level state unchanged rather than unsuppressing it.
            if (Util.IsEntitySuppressed(context, sourceMaterial.ID.GetMaterialDataReference(), false))
                SetSuppression.DoSuppression(context, targetMaterial.GetMaterialDataReference(), true);

            var targetMaterialPropertyColl = targetMaterial.MaterialProperties;
            var enumerator = sourceMaterial.MaterialProperties.GetEnumerator();
            using (enumerator as IDisposable)
            while (enumerator.MoveNext())
            {
                // Target properties are matched by TypeName, which relies on the clone having
                // produced a property of the same type. The only check is a debug assertion.
                var sourceMaterialProperty = (IMaterialProperty)enumerator.Current;
                DataReference materialPropertyRef = sourceMaterialProperty.ID.GetPropertyDataReference();
                var targetMaterialProperty = targetMaterialPropertyColl.GetByType(sourceMaterialProperty.TypeName);

                DebugAssertHelper.Assert(targetMaterialProperty != null);
                var srcMaterialPropDO = context.Project.Bind<MaterialPropertyDataObject>(materialPropertyRef);
                // Property suppression is copied only as true. The target is written only when its
                // state differs from the source, which here means the target is not yet
                // suppressed.
                if (srcMaterialPropDO.Suppressed)
                {
                    DataReference matPropDataRef = targetMaterialProperty.ID.GetPropertyDataReference();
                    MaterialPropertyDataObject targetMaterialPropDO = context.Project.Bind<MaterialPropertyDataObject>(matPropDataRef);
                    if (targetMaterialPropDO.Suppressed != srcMaterialPropDO.Suppressed)
                    {
                        targetMaterialPropDO.Suppressed = true;
                    }
                }
                // Each data table of the source property is visited, whether or not the property
                // itself is suppressed.
                var enumerator1 = sourceMaterialProperty.MaterialPropertyDatas.GetEnumerator();
                using (enumerator1 as IDisposable)
                while (enumerator1.MoveNext())
                {
                    var srcMaterialPropertyData = (IVariableTable)enumerator1.Current;
                    var propertyDataRef = srcMaterialPropertyData.ID.GetPropertyDataDataReference();
                    var srcMatPropDataDO = Util.TryBind<VariableTableDataObject>(context, propertyDataRef);
                    if (srcMatPropDataDO.Suppressed)
                    {
                        // The matching target table is found by the source table's type name plus
                        // its qualifier collection, so tables of the same type with different
                        // qualifiers stay distinct.
                        var targetMatPropertyData = targetMaterialProperty.GetMaterialPropertyDataByQualifier(srcMaterialPropertyData.TypeName, srcMaterialPropertyData.QualifierColl);
                        var targetMatPropDataRef = targetMatPropertyData.ID.GetPropertyDataDataReference();
                        var matPropDataDO = Util.TryBind<VariableTableDataObject>(context, targetMatPropDataRef);
                        matPropDataDO.Suppressed = true;
                    }
                }
            }
        }
     
        /// <summary>
        /// <summary>
        /// It replaces the variables with their parameters in target material by source material
        /// </summary>
        /// </summary>
        internal static void DuplicateParameters(IFullContext context, IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            // Re-applies the parameterization of each source variable to the matching variable in
            // the copy. It walks source properties, then their data tables, then each table's
            // dependent variables.
            if (sourceMaterial == null || targetMaterial == null)
                return;

            var targetMaterialPropertyColl = targetMaterial.MaterialProperties;
            var enumerator = sourceMaterial.MaterialProperties.GetEnumerator();
            using (enumerator as IDisposable)
            while (enumerator.MoveNext())
            {
                var sourceMaterialProperty = (IMaterialProperty)enumerator.Current;
                var targetMaterialProperty = targetMaterialPropertyColl.GetByType(sourceMaterialProperty.TypeName);
                var propertyRef = sourceMaterialProperty.ID.GetPropertyDataReference();
                // Unlike DuplicateSuppression, a property with no match on the target is skipped
                // silently.
                if (targetMaterialProperty != null)
                {
                    IVariableTableColl targetMaterialPropDatas = targetMaterialProperty.MaterialPropertyDatas;
                    var enumerator1 = sourceMaterialProperty.MaterialPropertyDatas.GetEnumerator();
                    using (enumerator1 as IDisposable)
                    while (enumerator1.MoveNext())
                    {                        
                        var srcMaterialPropertyData = (IVariableTable)enumerator1.Current;

                        var enumerator2 = srcMaterialPropertyData.Dependents.GetEnumerator();
                        using (enumerator2 as IDisposable)
                        while (enumerator2.MoveNext())
                        {
                            var sourceMatPropertyData = (IDataVariable)enumerator2.Current;
                            var sourceVariableRef = sourceMatPropertyData.GetVariableDataReference();
                            bool doIndependentParam = false;
                            bool doScaleParam = false;
                            bool doOffsetParam = false;
                            // A variable with zero or one datum is checked only for a
                            // parameterized "ParameterValue". A variable with more datums is
                            // checked for "Scale" and "Offset" instead, never for ParameterValue.
                            if (sourceMatPropertyData.DatumColl.Count == 0 || sourceMatPropertyData.DatumColl.Count == 1)
                            {
                                // The parameter query runs inside LockHelper.SuspendLocks, so the
                                // locks the caller holds are suspended while it waits and resume
                                // when the block ends.
                                using (LockHelper.SuspendLocks(context))
                                {
                                    doIndependentParam = IsEntityPropertyParameterizedQuery.InvokeAndWait(
                                                            context, sourceVariableRef,
                                                            "ParameterValue");
                                }
                            }   
                            else
                            {
                                using (LockHelper.SuspendLocks(context))
                                {
                                    doScaleParam = IsEntityPropertyParameterizedQuery.InvokeAndWait(
                                                        context, sourceVariableRef,
                                                        "Scale");

                                    doOffsetParam = IsEntityPropertyParameterizedQuery.InvokeAndWait(
                                                        context, sourceVariableRef,
                                                       "Offset");
                                }
                            }
                            if (doIndependentParam || doScaleParam || doOffsetParam)            
                            {
                                // The target table and variable are looked up only when at least
                                // one aspect is parameterized. The variable is matched by the
                                // source variable's type name.
                                var targetMaterialPropData = targetMaterialPropDatas.GetByQualifier(srcMaterialPropertyData.TypeName, srcMaterialPropertyData.QualifierColl, true, true);
                                var targetMaterialPropDataRef = targetMaterialPropData.GetVariableByType(sourceMatPropertyData.TypeName).GetVariableDataReference();                                
                                var targetMaterialPropertyDataRef = targetMaterialPropData.ID.GetPropertyDataDataReference();
                                // Each aspect is parameterized independently. For example, a
                                // variable with three datums whose Scale is parameterized but
                                // whose Offset is not gets only a Scale parameter on the copy.
                                if (doIndependentParam)
                                    Util.DoParameterize(context, targetMaterialPropertyDataRef, targetMaterialPropDataRef, "ParameterValue", false);
                                if (doScaleParam)
                                    Util.DoParameterize(context, targetMaterialPropertyDataRef, targetMaterialPropDataRef, "Scale", false);
                                if (doOffsetParam)
                                    Util.DoParameterize(context, targetMaterialPropertyDataRef, targetMaterialPropDataRef, "Offset", false);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the source's unique source onto the target, using CurrentContext.AsCommandContext
        /// for both the read and the write rather than a passed-in context.
        /// </summary>
        internal static void DuplicateSourceProperty(IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            targetMaterial.UniqueSource(CurrentContext.AsCommandContext, sourceMaterial.UniqueSource(CurrentContext.AsCommandContext));
        }

        /// <summary>
        /// Copies only the Description text from source to target.
        /// </summary>
        internal static void DuplicateDescriptionProperty(IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            targetMaterial.Description = sourceMaterial.Description;
        }

        /// <summary>
        /// Redo skips Execute's initialization and null checks, and takes the same two locks on the
        /// arguments stored from the first run.
        /// </summary>
        void IUndoRedo.Redo(IFullContext context)
        {
            using (LockHelper.ContainerWriteLock(context, Material.Container))
            using (LockingHelper.ContainerWriteLockAndGC(context, TargetContainer))
            {
                // Redo repeats the duplication with the same arguments; the reference it returns
                // is stored so Undo deletes the copy made here.
                undoMaterial = DoDuplicateMaterial(context, Material, TargetContainer, false, false);
            }
        }

        /// <summary>
        /// undoMaterial holds whatever the last Execute or Redo stored, so a null result from those
        /// is passed on unchanged.
        /// </summary>
        void IUndoRedo.Undo(IFullContext context)
        {
             // Undo deletes the copy recorded by the last Execute or Redo, under a lock taken on
             // the source container.
             using (LockingHelper.ContainerWriteLockAndGC(context, Material.Container))
                DeleteMaterial.DoDeleteMaterial(context, undoMaterial);
          
        }
    }
}
