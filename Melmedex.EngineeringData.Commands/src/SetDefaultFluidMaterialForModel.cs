using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This is a legacy command that only exists so legacy tests can still pass.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "SetDefaultFluidMaterialForModel")]
    [Command("SetDefaultFluidMaterialForModel", Exposure = ExposureLevel.None)]
    public class SetDefaultFluidMaterialForModel : ICommand
    {
        /// <summary>
        /// Identifies the model's data container; Undo uses it for the container lock and as the
        /// source of the favourites event.
        /// </summary>
        [Parameter] public DataContainerReference Container;
        [Parameter] public string DefaultFluidMaterial;
        /// <summary>
        /// When true, Undo restores the favourite materials instead of the container's default.
        /// </summary>
        [Parameter] public bool SetDefaultForApplication;
        /// <summary>
        /// True sets the default, false clears it, and Undo reverses whichever was done.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)] public bool Set;

        /// <summary>
        /// Undo writes these fields back. Execute records the container's prior default and changed
        /// flag; the favourite records keep their initial values (null) unless a subclass fills them.
        /// </summary>
        protected string _existingItem;
        protected ItemRecord newDefault;
        protected ItemRecord priorDefault;

        protected bool bDefaultMaterialsChanged = false;

        /// <summary>
        /// Runs a given action that does not have a return result
        /// </summary>
        /// <param name="context">Provided by framework</param>
        public void Execute(IFullContext context)
        {
            // Does nothing until the addin is initialised, so Redo on an uninitialised addin is
            // also a no-op.
            if (!Addin.hasInitialized)
                return;

            if (string.IsNullOrEmpty(DefaultFluidMaterial))
                throw new ArgumentNullException();

            // Resolves the material by name in the container's library; the name must exist there.
            EDContainer edc = Util.GetEDContainer(context, Container, false);
            _existingItem = edc.DefaultFluidMaterial;
            bDefaultMaterialsChanged = edc.DefaultMaterialsChanged;
            DataReference dataRef = Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(edc.Library.GetMaterialByName(DefaultFluidMaterial).ID);
            SetAsDefaultFluidForModelInvoker.InvokeAndWait(context, dataRef, Set);
        }

        /// <summary>
        /// Runs a given action that does not have a return result again
        /// </summary>
        /// <param name="context">Provided by framework</param>        
        public void Redo(IFullContext context)
        {
            Execute(context);
        }

        /// <summary>
        /// Restores the previous default fluid material
        /// </summary>
        /// <param name="context">Provided by framework</param>
        public void Undo(IFullContext context)
        {
            if (SetDefaultForApplication == false)
            {
                EDContainer c = Util.GetEDContainer(context, Container, false);
                using (LockHelper.ContainerWriteLock(context, Container))
                {
                    // Setting is undone by restoring the earlier default; clearing is undone by
                    // putting this command's material back.
                    c.DefaultFluidMaterial = Set ? _existingItem : DefaultFluidMaterial;
                    // Restores the flag's earlier value, which marks whether defaults were
                    // changed.
                    c.DefaultMaterialsChanged = bDefaultMaterialsChanged;
                }

                EDAStandardDataEvent c_event = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", Container.Name,
                                            c.ContainerReference);

                c_event.AddData("CommandContext", context);
                c_event.AddData("Type", "Fluid");
                c_event.AddData("NewDefault", c.DefaultFluidMaterial);
                // OldDefault is always this command's material, so when undoing a clear it equals
                // NewDefault.
                c_event.AddData("OldDefault", DefaultFluidMaterial);

                context.EventManager.PublishAndWait(c_event);
            }
            else
            {   // Do something for the favorites!
                if (Set)
                {
                    if (newDefault != null)
                    newDefault.IsDefaultFluid = false;
                    if (priorDefault != null)
                        priorDefault.IsDefaultFluid = true;
                }
                else
                {
                    // Matches by display name, so every favourite with that name becomes the
                    // default again.
                    foreach (ItemRecord t in Addin.Favorite.Materials)
                    {
                        if (t.DisplayName == DefaultFluidMaterial)
                        {
                            t.IsDefault = true;
                            t.IsDefaultFluid = true;
                        }
                    }
                }

                EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Container);
                context.EventManager.PublishAndWait(evt);
            }
        }
    }
}
