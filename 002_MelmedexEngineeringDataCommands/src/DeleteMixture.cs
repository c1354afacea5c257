using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Project;
using Melmedex.Core.CoreServices;
using Melmedex.Core.Utilities;

using Melmedex.EngineeringData.Validation;

using Melmedex.EngineeringData.State;

using Melmedex.EngineeringData.Commands.Addin;
using Melmedex.EngineeringData.UtilsHelper;

using Melmedex.EngineeringData.DataObjectExtender;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Core.Undo;
using Melmedex.EngineeringData.Commands.Undo;


namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Deletes the material.</para>
    /// </summary>
    [Command(Melmedex.EngineeringData.Commands.Addin.Names.DeleteMixture,
      Exposure = ExposureLevel.API)]
    [DataEntityMethodForJournaling(Melmedex.EngineeringData.Commands.Addin.Names.AddinToolboxId,
      Melmedex.EngineeringData.Commands.Addin.Names.MixtureNodeName,
      "Delete")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling(Melmedex.EngineeringData.Commands.Addin.Names.ToolBox.LibraryToolboxId,
     Names.MixtureNodeName,
      "Delete")]
    public class DeleteMixture : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// The mixture to delete; a null reference makes Execute throw ArgumentNullException.
        /// </summary>
        [Parameter]
        public DataReference Mixture;

        #region Execute Function



        public void Execute(IFullContext context)
        {
            // Returns quietly, deleting nothing, until the addin has finished initializing.
            if (!Addin.hasInitialized)
                return;
            if (Mixture == null)
            {
                throw new ArgumentNullException();
            }

            // The write lock on the mixture's container is held across both the bind check and the
            // deletion, so the mixture cannot change between them.
            using (var lockInfo = LockingHelper.ContainerWriteLockAndGC(context, Mixture.Container))
            {

                // A reference that no longer binds to a mixture is rejected before any deletion is
                // attempted.
                if (Util.TryBind<IMixture>(context, this.Mixture) == null)
                    throw new ArgumentNullException();
                DoDeleteMixture(context, Mixture);
            }
        }



        /// <summary>
        /// Expects the caller to hold the container's write lock; Execute takes it first.
        /// </summary>
        internal static void DoDeleteMixture(IFullContext context, DataReference materialReference)
        {

            IMixture mixture = Util.TryBind<IMixture>(context, materialReference);
            String name = mixture.DisplayName;
            // When no engineering-data container is found, the method returns without deleting
            // anything.
            EDContainer container = Util.GetEDContainer(context.Project, materialReference.Container, false);
            if (container != null)
            {
                MixtureDataObject dataObject = container.GetDataObject<MixtureDataObject>(materialReference.DataIdentifier.Name);
                // A missing data object is skipped silently rather than treated as an error.
                if (null != dataObject)
                {

                    // Preparation runs before deletion so the object can still reach its container
                    // while it prepares.
                    dataObject.PrepareForDeletion(container);
                    container.DeleteDataObject(dataObject);
                }
            }
        }


        #endregion

    }
}
