/*
 * Copies an existing material property onto a target material as a reversible command. Execute
 * write-locks the source container, then the target container, binds both references and calls
 * DoDuplicateMaterialProperty. That method adds a new property to the material, clones the source
 * into it, links it to the material and registers it with the graphing manager. The new property's
 * reference is kept in undoPropertyRef, which Undo uses to remove that property and Redo
 * overwrites with a freshly created copy.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Material;
using System;
using Melmedex.EngineeringData.Mixture;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// The same entity method on MaterialProperty is registered for journaling under two different
    /// add-in identifiers.
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "DuplicateMaterialProperty")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "DuplicateMaterialProperty")]
    [Command("DuplicateMaterialProperty", Exposure = ExposureLevel.Proprietary)]
    public class DuplicateMaterialProperty : ICommand
    {
        [Melmedex.Core.Commands.Parameter]
        public DataReference MaterialProperty;
        [Melmedex.Core.Commands.Parameter]
        public DataReference TargetMaterial;

        [Parameter(IsReturnValue = true, IsOptional = true, ReturnValueVariableName = "materialProperty")]
        public Output<DataReference> CreatedProperty;

        /// <summary>
        /// Holds the reference to the property created by the latest Execute or Redo. Redo makes a
        /// new property rather than restoring the old one, so this field is replaced on each Redo.
        /// </summary>
        private DataReference undoPropertyRef;

        /// <summary>
        /// DuplicateMaterialProperty command will fill a material with a specified property
        /// </summary>
        /// <param name="context"></param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // If the add-in hasn't initialized, the command returns without copying anything and
            // without setting CreatedProperty.
            if (!Addin.hasInitialized)
                return;

            if (MaterialProperty == null || TargetMaterial == null)
                throw new System.ArgumentNullException();

            // The source container is locked first and the target container second, and both stay
            // locked through binding and copying. Redo takes the locks in the same order.
            using (LockHelper.ContainerWriteLock(context, MaterialProperty.Container))
            {
                using (LockingHelper.ContainerWriteLockAndGC(context, TargetMaterial.Container))
                {
                    var target = Util.TryBind<IMaterial>(context, TargetMaterial);
                    var propToCopy = Util.TryBind<IMaterialProperty>(context, MaterialProperty);

                    // A reference that fails to bind raises the same exception as a null
                    // parameter.
                    if (target == null || propToCopy == null)
                        throw new System.ArgumentNullException();

                    // A target that is suppressed for editing ends the command quietly, and
                    // undoPropertyRef is not assigned.
                    if (Util.IsEntitySuppressedForEditing(context, TargetMaterial))
                        return;

                    undoPropertyRef = DoDuplicateMaterialProperty(context, TargetMaterial, propToCopy);
                    // CreatedProperty is optional, so it is set only when the caller supplied it.
                    if (CreatedProperty != null)
                        CreatedProperty.Set(undoPropertyRef);
                }
            }
        }

        /// <summary>
        /// Returns null, without creating anything, when no engineering-data container is found for
        /// the material's container. If AddNew yields no property, it throws with a localized
        /// message that names the material.
        /// </summary>
        internal static DataReference DoDuplicateMaterialProperty(Melmedex.Core.Commands.IFullContext context, DataReference materialRef, IMaterialProperty copiedProperty)
        {
            var container = Util.GetEDContainer(context.Project, materialRef.Container, false);
            if (container == null)
                return null;

            IMaterial targetMaterial = Util.TryBind<IMaterial>(context, materialRef);

            MaterialPropertyDataObject propertyMade = null;

            IMaterialProperty newProperty = targetMaterial.MaterialProperties.AddNew();
            if (newProperty == null)
            {
                throw new System.Exception(Locale.FailedToCreateNewProperty(materialRef.Name));
            }
            newProperty.Clone(copiedProperty);
            propertyMade = new MaterialPropertyDataObject(newProperty, container);

            // Links the new property to the material as its parent, then registers the property
            // with the graphing manager.
            Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(propertyMade.GetDataReference(), materialRef);
            Addin.GraphingManager.CreateGraphableDataObject(context, propertyMade.GetDataReference());

            return propertyMade.GetDataReference();
        }

        /// <summary>
        /// Redo rebinds the source and repeats the copy. Unlike Execute, it does not check
        /// initialization, null binds or suppression, and it leaves CreatedProperty unchanged.
        /// </summary>
        public void Redo(Melmedex.Core.Commands.IFullContext context)
        {
            using (LockHelper.ContainerWriteLock(context, MaterialProperty.Container))
            {
                using (LockingHelper.ContainerWriteLockAndGC(context, TargetMaterial.Container))
                {
                    var propToCopy = Util.TryBind<IMaterialProperty>(context, MaterialProperty);

                    undoPropertyRef = DoDuplicateMaterialProperty(context, TargetMaterial, propToCopy);
                }
            }
        }

        public void Undo(Melmedex.Core.Commands.IFullContext context)
        {
            // Only the target container is locked here, because Undo works on the material alone:
            // it excludes the recorded property from it.
            using (LockingHelper.ContainerWriteLockAndGC(context, TargetMaterial.Container))
            {
                var target = Util.TryBind<IMaterial>(context, TargetMaterial);

                DeleteMaterialProperty.DoExcludeMaterialProperty(context, undoPropertyRef, target);
            }
        }
    }
}
