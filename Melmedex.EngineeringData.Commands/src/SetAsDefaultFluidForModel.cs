using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData;
using Melmedex.Core.Events;
using DataTransferID = System.String;

namespace Melmedex.EngineeringData.Commands
{
    ///<summary>
    /// <para>This will specify the material to use (or not use) for parts in the model which are marked as a fluid.</para>
    /// <para>If the material is in the Engineering Data component it will set or unset the material to
    /// be used in the model component of the system(s) that contain this Engineering Data component.</para>
    /// <para>If the material is contained in Favorites it will set or unset the material to use as the default on fluids in the
    /// Engineering Data component when a new system is added to the project.</para>
    /// <para>The material is set as the default in Favorites.  It will automatically be added to the list of project defaults.</para>
    /// <seealso cref=">AddToProjectDefaults"/>
    ///</summary>

    [Command("SetAsDefaultFluidForModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Workbench)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "SetAsDefaultFluidForModel")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Items Container", "Material", "SetAsDefaultFluidForModel")]
    public class SetAsDefaultFluidForModel : ICommand
    {
        /// <param name="Material"> </para>The material to set as the default.<para>
        /// </param>
        [Parameter]
        public DataReference Material;

        /// <param name="Default"><para>This Boolean is used to set or unset the material as the default.</para></param>
        [Parameter(IsOptional = true, Default = true, DeprecatedAlias = "Set")]
        public bool Default;

        /// <summary>Records the material which was the default before the new default was set.</summary>
        protected string _existingItem;

        /// <summary>This tracks the new default item in favorites so that it can be undone.</summary>
        protected ItemRecord newDefault;

        /// <summary>This tracks the prior default item in favorites so that it can be undone.</summary>
        protected ItemRecord priorDefault;

        /// <summary>Track whether the containers state is modified by this command so that it can be undone.</summary>
        protected bool bDefaultMaterialsChanged;

        /// <summary>
        /// Main execution routine. This sets (or unsets) the given material as the default for fluids.
        /// </summary>
        /// <param name="context">Command context</param>
        public void Execute(IFullContext context)
        {
            // Before the add-in has initialized, the command does nothing and does not throw.
            if (!Addin.hasInitialized) return;
            if (Material == null) throw new ArgumentNullException();

            // The container type decides where the default lives: favorites records change flags
            // on items, while an Engineering Data container stores one DataTransferID string.
            if (Material.Container.Type == "ignore:Engineering Data Favorite Items Container")
            {
                foreach (ItemRecord item in Addin.Favorite.Materials)
                {
                    if (item.AssociatedItem == Material)
                    {
                        if (Default == true)
                        {
                            // At most one favorite holds IsDefaultFluid after this, because the
                            // old default is cleared before the new item is marked.
                            priorDefault = Addin.Favorite.GetDefaultFluidItem(Utilities.EngineeringDataType.MaterialType_General);
                            if (priorDefault != null)
                            {
                                priorDefault.IsDefaultFluid = false;
                                // Items whose default flags this command changes are marked as
                                // user items, both the old default and the new one.
                                priorDefault.IsUserItem = true;
                            }
                            item.IsUserItem = true;
                            // IsDefault is set as well, so a favorite made the fluid default is
                            // also added to the project defaults.
                            item.IsDefault = true;
                            item.IsDefaultFluid = true;
                            newDefault = item;
                        }
                        else
                        {
                            item.IsDefaultFluid = false;
                            item.IsUserItem = true;
                        }

                        EDAStandardDataEvent favoriteItemEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Material.Container);
                        context.EventManager.PublishAndWait(favoriteItemEvent);
                        // The search stops at the first record whose AssociatedItem is Material,
                        // so only one record is changed and only one event is published.
                        return;
                    }
                }
            }
            else if (Material.Container.Type == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                EDContainer container = null;

                // The binding, the read of the old default and the write all happen under one
                // container write lock, so no other writer can change the default in between.
                using (LockHelper.ContainerWriteLock(context, Material.Container))
                {
                    container = Util.GetEDContainer(context, Material.Container);
                    IMaterial material = context.Project.TryBind<IMaterial>(Material);
                    if (material == null) throw new ArgumentException();
                    string existingItem = container.DefaultFluidMaterial;
                    if (Default == true)
                    {
                        // Returning before anything changes records the current state for Undo,
                        // and no event is published when the material is already the default.
                        if (material.DataTransferID == container.DefaultFluidMaterial)
                        {
                            _existingItem = existingItem;
                            bDefaultMaterialsChanged = container.DefaultMaterialsChanged;
                            return;
                        }
                        container.DefaultFluidMaterial = material.DataTransferID;
                    }
                    else
                    {
                        container.DefaultFluidMaterial = string.Empty;
                    }
                    // The prior default is recorded on every execution, so Undo
                    // restores the value that was in place before this execution.
                    _existingItem = existingItem;
                    // The container's earlier modified flag is saved so Undo can put it back
                    // instead of leaving it set to true.
                    bDefaultMaterialsChanged = container.DefaultMaterialsChanged;
                    container.DefaultMaterialsChanged = true;
                }

                // The event is built after the lock is released and reads
                // container.DefaultFluidMaterial, so NewDefault is the stored ID, or an empty
                // string when the default was cleared.
                EDAStandardDataEvent defaultMaterialEvent = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Material.Container.Name, Material.Container);
                defaultMaterialEvent.AddData("CommandContext", context);
                defaultMaterialEvent.AddData("Type", "Fluid");
                defaultMaterialEvent.AddData("NewDefault", container.DefaultFluidMaterial);
                defaultMaterialEvent.AddData("OldDefault", _existingItem);
                context.EventManager.PublishAndWait(defaultMaterialEvent);
            }
            else { throw new ArgumentException(); }
        }

        /// <summary>
        /// Redo the command when requested
        /// </summary>
        /// <param name="context">Command context</param>
        public void Redo(IFullContext context)
        {
            // Redo runs Execute again, so the prior state is read afresh and the undo fields are
            // recorded again.
            Execute(context);
        }

        /// <summary>
        /// Undo the command when requested.
        /// </summary>
        /// <param name="context">Command context</param>
        public void Undo(IFullContext context)
        {
            if (Material.Container.Type == "ignore:Engineering Data Favorite Items Container")
            {
                if (Default == true)
                {
                    // Undo of a set clears the flag on the new default and restores it on the
                    // earlier one. IsDefault and IsUserItem stay as Execute left them.
                    if (newDefault != null) newDefault.IsDefaultFluid = false;
                    if (priorDefault != null) priorDefault.IsDefaultFluid = true;
                }
                else
                {
                    foreach (ItemRecord item in Addin.Favorite.Materials)
                    {
                        if (item.AssociatedItem == Material)
                        {
                            // Undo of a clear always marks the item as default, whatever IsDefault
                            // was before Execute.
                            item.IsDefault = true;
                            item.IsDefaultFluid = true;
                        }
                    }
                }
                EDAStandardDataEvent favoriteItemEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Material.Container);
                context.EventManager.PublishAndWait(favoriteItemEvent);
            }
            else
            {
                EDContainer container = Util.GetEDContainer(context, Material.Container);
                // The value before undo is read first so the event can report it as OldDefault.
                string undoneItem = container.DefaultFluidMaterial;
                using (LockHelper.ContainerWriteLock(context, Material.Container))
                {
                    IMaterial material = context.Project.TryBind<IMaterial>(Material);
                    // Undoing a clear binds the material again and makes its DataTransferID the
                    // default again.
                    if (Default == true) { container.DefaultFluidMaterial = _existingItem; }
                    else { container.DefaultFluidMaterial = material.DataTransferID; }
                    container.DefaultMaterialsChanged = bDefaultMaterialsChanged;
                }

                // This event is raised on container.ContainerReference, while Execute raises it on
                // Material.Container.
                EDAStandardDataEvent defaultMaterialEvent = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Material.Container.Name, container.ContainerReference);
                defaultMaterialEvent.AddData("CommandContext", context);
                defaultMaterialEvent.AddData("Type", "Fluid");
                defaultMaterialEvent.AddData("NewDefault", container.DefaultFluidMaterial);
                defaultMaterialEvent.AddData("OldDefault", undoneItem);
                context.EventManager.PublishAndWait(defaultMaterialEvent);
            }
        }
    }
}
