/*
 * Records a model container's current default solid material and its changed flag, resolves the
 * named material from the container's library to a data reference, and passes it with the Set flag
 * to SetAsDefaultSolidForModelInvoker. Redo simply reruns Execute. Undo follows one of two paths
 * chosen by SetDefaultForApplication: it either adjusts records in the favorites list and
 * publishes a FavoriteChanged event, or it writes the container's default back under a write lock
 * and publishes a ContainerPropertyModified event. The container path reads the snapshot that
 * Execute stored.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This is a legacy command that only exists so legacy tests can still pass.
    /// </summary>
    [Command("SetDefaultSolidMaterialForModel", Exposure = ExposureLevel.Silent)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", 
        "SetDefaultSolidMaterialForModel")]
    public partial class SetDefaultSolidMaterialForModel : ICommand, IUndoRedo
    {
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Null or empty makes Execute throw ArgumentNullException.
        /// </summary>
        [Parameter]
        public string DefaultSolidMaterial;
        /// <summary>
        /// Execute ignores this flag; only Undo reads it to pick its path.
        /// </summary>
        [Parameter]
        public bool SetDefaultForApplication;
        /// <summary>
        /// True when omitted. It goes to the invoker, and in Undo it decides whether the snapshot
        /// or this command's material name is restored.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool Set;

        // Undo stuff...
        protected string _existingItem;

        /// <summary>
        /// If the add-in has not initialized, this returns before any snapshot is taken.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Make sure Add In is active before utilizing any iProtectedContext, not just for Undo/Redo
            if (!Addin.hasInitialized)
                return;

            if (string.IsNullOrEmpty(DefaultSolidMaterial))
                throw new ArgumentNullException();

            // SetAsDefaultSolid expects a DataReference to the material to set
            // Look up the material by name and convert it to a DataReference
            EDContainer edbContainer;

            edbContainer = Util.GetEDContainer(context, Container, false);            
            // These values are captured before the invoker runs, so Undo can write back what the
            // container held.
            _existingItem = edbContainer.DefaultSolidMaterial;
            bDefaultMaterialsChanged = edbContainer.DefaultMaterialsChanged;

            // The lookup is by name and only the found material's ID is used to build the
            // reference.
            Melmedex.Core.DataModel.DataReference mat = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(edbContainer.Library.GetMaterialByName(DefaultSolidMaterial).ID);            

            SetAsDefaultSolidForModelInvoker.InvokeAndWait(context, mat, Set);
        }

        public void Redo(IFullContext context)
        {
            // Rerunning Execute also replaces the snapshot with the container's state at redo
            // time.
            Execute(context);
        }

        protected ItemRecord newDefault;
        protected ItemRecord priorDefault;
        protected bool bDefaultMaterialsChanged;

        public void Undo(IFullContext context)
        {
            if (SetDefaultForApplication)
            {
                if (Set)
                {
                    if (newDefault != null)
                        newDefault.IsDefaultSolid = false;
                    if (priorDefault !=null)                        
                        priorDefault.IsDefaultSolid = true;
                }
                else
                {
                    // Every favorite with a matching display name is flagged, so duplicate names
                    // all become defaults.
                    foreach (ItemRecord material in Addin.Favorite.Materials)
                    {
                        if (material.DisplayName == DefaultSolidMaterial)
                        {
                            material.IsDefault = true;
                            material.IsDefaultSolid = true;
                        }
                    }
                }
                var args = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Container);
                context.EventManager.PublishAndWait(args);
            }
            else 
            {
                EDContainer edbContainer = Util.GetEDContainer(context, Container, false);
                // The lock covers both writes and is released before the event is published.
                using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerWriteLock(context, Container))
                {
                    if (Set)
                        edbContainer.DefaultSolidMaterial = _existingItem;
                    else
                        edbContainer.DefaultSolidMaterial = DefaultSolidMaterial; // revert to actual default for model
                    edbContainer.DefaultMaterialsChanged = bDefaultMaterialsChanged;
                }
                {
                    // If Set was true, the snapshot was "A" and the parameter "B", NewDefault is
                    // "A" and OldDefault is "B".
                    var args = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Container.Name, edbContainer.ContainerReference);
                    args.AddData("CommandContext", context);
                    args.AddData("Type", "Solid");
                    args.AddData("NewDefault", edbContainer.DefaultSolidMaterial);
                    args.AddData("OldDefault", DefaultSolidMaterial);

                    context.EventManager.PublishAndWait(args);
                }
            }            
        }
    }

}
