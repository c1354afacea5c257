/*
 * Adds a named material to an engineering-data container as a journaled command that can be run
 * from macros, and supports undo and redo. Execute resolves the container and takes a write lock.
 * It rejects a name the library already holds, then passes the work to DoCreateMaterial.
 * DoCreateMaterial validates the name, adds the material, wraps it in a data object, registers it
 * for graphing, optionally colors it, and returns its data reference. That reference is kept in
 * undoMaterialRef. Undo deletes the material it points to, and Redo replaces it with a newly
 * created material's reference.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.EngineeringData.Commands
{
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "CreateMaterial")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "CreateMaterial")]
    [CommandAttribute("CreateMaterial", Exposure = ExposureLevel.Macro)]
    public class CreateMaterial : ICommand
    {
        /// <param name="EngDataContainer">Container where to add new material</param>
        [Parameter]
        public DataContainerReference EngDataContainer;

        /// <param name="Name">The name to be used for this material.</param>
        [Parameter]
        public string Name;

        /// <param name="createdMaterial">The material data reference of the new material.</param>
        [Parameter(IsOptional = true, ReturnValueVariableName = "matl", IsReturnValue = true)]
        public Output<DataReference> createdMaterial;

        /// <summary>
        /// Reference to the material most recently created by Execute or Redo. It stays null until
        /// one succeeds, and while it is null Undo does nothing.
        /// </summary>
        DataReference undoMaterialRef;

        /// <summary>
        /// Adds a new material to the container.
        /// </summary>
        /// <param name="context">Command context</param>
        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context.Project, EngDataContainer, false);
            // If the container cannot be resolved or the add-in has not initialized, the command
            // ends silently: no material is made, createdMaterial is not set, and undoMaterialRef
            // is unchanged.
            if (container == null)
            {
                return;
            }
            if (Addin.hasInitialized == false)
            {
                return;
            }
            // The write lock is held across both the duplicate-name check and the creation, so the
            // two steps happen under one lock.
            using (LockHelper.ContainerWriteLock(context, container.ContainerReference))
            {
                container.Library.GetMaterials();

                // A non-null result from GetByName means the name is taken. Whatever name
                // comparison applies is decided by the material collection.
                if (container.Library.GetMaterials().GetByName(Name) != null)
                {
                    throw new ArgumentException(Locale.DuplicateMaterial(Name));
                }

                undoMaterialRef = DoCreateMaterial(context, EngDataContainer, Name, true);
                // createdMaterial is an optional parameter, so it is null when the caller
                // requested no return value.
                if (createdMaterial != null)
                {
                    createdMaterial.Set(undoMaterialRef);
                }
            }

            
        }

        /// <summary>
        /// Neither takes a lock nor checks for duplicate names; callers provide both. The name
        /// checks run in order, so the first failing rule is the one reported. For example, "Steel
        /// " fails with "Ends with Space", " a\n" fails with "New Line", and "Ste el" passes.
        /// </summary>
        internal static Melmedex.Core.DataModel.DataReference DoCreateMaterial(IFullContext context, DataContainerReference containerRef, string matName, bool addColor = true)
        {
            if (string.IsNullOrEmpty(matName))
            {
                throw new UserReadableFailureException(Locale.MaterialHasEmptyName());
            }

            if (matName.Contains("\n"))
            {
                throw new UserReadableFailureException(Locale.MaterialHasInvalidCharacter("New Line")).SetIncludeCallStack(false);
            }

            if (matName.Contains("\r"))
            {
                throw new UserReadableFailureException(Locale.MaterialHasInvalidCharacter("Carriage Return")).SetIncludeCallStack(false);
            }

            if (matName.EndsWith(" "))
            {
                throw new UserReadableFailureException(Locale.MaterialHasInvalidCharacter("Ends with Space")).SetIncludeCallStack(false);
            }

            if (matName.StartsWith(" "))
            {
                throw new UserReadableFailureException(Locale.MaterialHasInvalidCharacter("Starts with Space")).SetIncludeCallStack(false);
            }

            EDContainer container = Util.GetEDContainer(context.Project, containerRef, false);
            Melmedex.EngineeringData.Material.IMaterialColl edMaterials = container.Library.GetMaterials();

            Melmedex.EngineeringData.Material.IMaterial material = null;
            material  = edMaterials.AddNew();

            if (material == null)
            {
                throw new Exception(Locale.FailToCreateNewMaterial);
            }

            material.DisplayName = matName;
            MaterialDataObject dataObject = new MaterialDataObject(material, container);
            
            Addin.GraphingManager.CreateGraphableDataObject(context, material);
            
            if (dataObject == null)
            {
                edMaterials.Remove(material);
                throw new Exception(Locale.FailToCreateNewMaterialDataObject);
            }
            // Every caller in this class passes true; the parameter lets other callers skip
            // coloring.
            if (addColor)
            {
                // Add color
                Util.AddColorToMaterial(context, material, true);
            }

            // force this because I don't believe the data binding has been initialized yet
            dataObject.RefreshPropertyValues();

            // Execute and Redo store this reference so Undo can delete the same material.
            return dataObject.GetDataReference();
        }

        public void Redo(IFullContext context)
        {
            // Locks EngDataContainer through LockingHelper.ContainerWriteLockAndGC, not the
            // LockHelper.ContainerWriteLock used by Execute.
            using (LockingHelper.ContainerWriteLockAndGC(context, EngDataContainer))
            {
                // Redo runs the same name checks again and creates a fresh material. Its reference
                // is stored, so undoMaterialRef points to the material made by Redo.
                undoMaterialRef = DoCreateMaterial(context, EngDataContainer, Name, true);
            }
        }

        public void Undo(IFullContext context)
        {
            if (undoMaterialRef == null)
            {
                return;
            }
            // The lock is taken on the container recorded inside the stored reference, not on the
            // EngDataContainer parameter.
            using (LockingHelper.ContainerWriteLockAndGC(context, undoMaterialRef.Container))
            {
                DeleteMaterial.DoDeleteMaterial(context, undoMaterialRef);
            }
        }
    }
}
