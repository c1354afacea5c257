using System;
using System.Linq;
using System.Resources;
using System.Xml.Schema;
using System.ComponentModel;

using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Validation;

using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [CommandAttribute("SetAsDefaultSolidForModel")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "SetAsDefaultSolidForModel")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Items Container", "Material", "SetAsDefaultSolidForModel")]
    
    /// <summary>
    /// <para>This will specify the material to use (or not use) for parts in the model which are marked as a solid.</para>
    /// <para>If the material is in the Engineering Data component it will set or unset the material to
    /// be used in the model component of the system(s) that contain this Engineering Data component.</para>
    /// <para>If the material is contained in Favorites it will set or unset the material to use as the default on solids in the
    /// Engineering Data component when a new system is added to the project.</para>
    /// <para>The material is set as the default in Favorites.  It will automatically be added to the list of project defaults.</para> 
    /// <seealso cref=">AddToProjectDefaults"/>
    /// </summary>
    public class SetAsDefaultSolidForModel : ICommand
    {
        #region Parameters
        [Parameter]
        /// <para>The material to set as the default.<para>
        public DataReference Material;
        /// <para>This Boolean is used to set or unset the material as the default.</para >
        [Parameter(IsOptional = true, Default = true, DeprecatedAlias = "Set")]
        public bool Default;

        #endregion
        protected string _existingItem;

        protected ItemRecord newDefault;
        protected ItemRecord priorDefault;

        protected bool bDefaultMaterialsChanged;

        /// <summary>
        /// Standard execution method
        /// </summary>
        public void Execute(IFullContext context)
        {
            //this is a none metadata command.
            // On a load project command, the UI is triggered. We should skip execution
            if (!Addin.hasInitialized)
            {
                // During project load the UI fires this command before the addin is ready, so it
                // does nothing then.
                return;
            }
            if (Material == null)
                throw new ArgumentNullException();

            // If this is from Corporate or User Favorites set the Corporate/User Default item
            if (Material.Container.Type == "ignore:Engineering Data Favorite Items Container")
            {
                // Only the first favourite whose item matches is changed. If none matches, nothing
                // changes, no event is sent and Execute returns quietly.
                foreach (ItemRecord rItem in Addin.Favorite.Materials)
                {
                    if (rItem.AssociatedItem == Material)
                    {                        
                        if (this.Default)
                        {
                            // Capture the old favourites default before clearing it, because Undo
                            // of a set marks it as the default solid again.
                            this.priorDefault = Addin.Favorite.GetDefaultSolidItem(EngineeringDataType.Material);
                            if (this.priorDefault != null)
                            {
                                this.priorDefault.IsDefaultSolid = false;
                                this.priorDefault.IsUserItem = true;
                            }

                            rItem.IsUserItem = true;

                            // IsDefault is set as well as IsDefaultSolid. The class summary says
                            // this adds the material to the project defaults.
                            rItem.IsDefault = true;
                            rItem.IsDefaultSolid = true;

                            newDefault = rItem;
                        }
                        else
                        {
                            // Clearing touches only this material, and no other favourite becomes
                            // the default solid.
                            rItem.IsDefaultSolid = false;
                            rItem.IsUserItem = true;
                        }                        

                        EDAStandardDataEvent eEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", this.Material.Container);
                        context.EventManager.PublishAndWait(eEvent);
                        return;
                    }
                }
            }
            else if (Material.Container.Type == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                EDContainer edc = null;

                // The container's defaults are read and written under one write lock. The event is
                // published only after the lock is released.
                using (LockHelper.ContainerWriteLock(context, this.Material.Container))
                {
                    edc = Util.GetEDContainer(context, this.Material.Container, false);
                    IMaterial m = context.Project.TryBind<IMaterial>(this.Material);

                    // The reference must bind to a material in the project, or the container would
                    // store an unusable id.
                    if (m == null)
                        throw new ArgumentException();

                    if (this.Default)
                    {
                        // Setting the material that is already the default changes nothing. The
                        // undo state is captured and the command returns here, so no event is
                        // published.
                        if (m.DataTransferID == edc.DefaultSolidMaterial)
                        {
                            this._existingItem = edc.DefaultSolidMaterial;
                            this.bDefaultMaterialsChanged = edc.DefaultMaterialsChanged;
                            return;
                        }
                    }
                    // Keep the old default so that Undo of a set can put it back. An empty string
                    // here means the container had no solid default.
                    this._existingItem = edc.DefaultSolidMaterial;
                    if (this.Default)
                    {
                        edc.DefaultSolidMaterial = m.DataTransferID;
                    }
                    else
                    {
                        edc.DefaultSolidMaterial = string.Empty;
                    }
                    // Keep the previous flag so that Undo can restore it rather than leave it
                    // permanently true.
                    this.bDefaultMaterialsChanged = edc.DefaultMaterialsChanged;
                    edc.DefaultMaterialsChanged = true;
                }

                // The event carries both the new and the old default, so listeners can update the
                // model components of the systems that use this container.
                EDAStandardDataEvent args = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Material.Container.Name, Material.Container);
                args.AddData("CommandContext", context);
                args.AddData("Type", "Solid");
                args.AddData("NewDefault", edc.DefaultSolidMaterial);
                args.AddData("OldDefault", this._existingItem);
                context.EventManager.PublishAndWait(args);

            }
            else
            {
                // Only favourites and Engineering Data containers are supported.
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Redo method to affect the prior state.
        /// </summary>
        public void Redo(IFullContext context)
        {
            // Redo runs the full Execute again, so the prior state is recaptured from the current
            // data.
            this.Execute(context);
        }

        /// <summary>
        /// Undo state change method
        /// </summary>
        public void Undo(IFullContext context)
        {
            // The same container type check as in Execute chooses which state to restore.
            if (Material.Container.Type == "ignore:Engineering Data Favorite Items Container")
            {
                if (this.Default)
                {
                    if (this.newDefault != null)
                    {
                        this.newDefault.IsDefaultSolid = false;
                    }
                    if (this.priorDefault != null)
                    {
                        // This restores the favourite that was the default solid before Execute
                        // ran.
                        this.priorDefault.IsDefaultSolid = true;
                    }                    
                }
                else 
                {
                    // not default removed only from this material.
                    foreach (ItemRecord rItem in Addin.Favorite.Materials)
                    {
                        if (rItem.AssociatedItem == Material)
                        {
                            rItem.IsDefault = true;
                            rItem.IsDefaultSolid = true;
                        }
                    }
                }

                EDAStandardDataEvent eEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", this.Material.Container);
                context.EventManager.PublishAndWait(eEvent);
            }
            else
            {
                EDContainer edc = Util.GetEDContainer(context, this.Material.Container, false);
                string previousDefault;
                using (LockHelper.ContainerWriteLock(context, this.Material.Container))
                {
                    IMaterial m = context.Project.TryBind<IMaterial>(this.Material);
                    previousDefault = edc.DefaultSolidMaterial;
                    if (this.Default)
                    {
                        edc.DefaultSolidMaterial = this._existingItem;
                    }
                    else
                    {
                        // Undoing a clear makes this material the container's solid default again.
                        edc.DefaultSolidMaterial = m.DataTransferID;
                    }
                    edc.DefaultMaterialsChanged = this.bDefaultMaterialsChanged; 
                }

                EDAStandardDataEvent args = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Material.Container.Name, edc.ContainerReference);
                args.AddData("CommandContext", context);
                args.AddData("Type", "Solid");
                args.AddData("NewDefault", edc.DefaultSolidMaterial);
                args.AddData("OldDefault", previousDefault);
                context.EventManager.PublishAndWait(args);

            }
        }


    }
}
