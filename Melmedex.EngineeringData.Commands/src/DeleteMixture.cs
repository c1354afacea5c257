using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.EngineeringData.Validation;

using Melmedex.EngineeringData.State;

using static Melmedex.EngineeringData.Commands.Addin;
using Melmedex.EngineeringData.UtilsHelper;

using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.DataModel;
using System.CodeDom.Compiler;
using DM = Melmedex.Core.DataModel;
using Prj = Melmedex.Core.DataModel.ProjectSystem;
using EDAutomation = Melmedex.Core.Commands;
using EDCore = Melmedex.EngineeringData.Core;
using EDState = Melmedex.EngineeringData.State;
using EDData = Melmedex.EngineeringData.DataModel;
using EDLib = Melmedex.EngineeringData.Library;


namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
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

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMixtureInvoker
    {
        /// <summary>
        /// Invokes the "DeleteMixture" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object to be deleted</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture)
        {
            DeleteMixtureInvoker invoker = new DeleteMixtureInvoker();
            invoker.SetMixture(Mixture);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "DeleteMixture" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object to be deleted</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture)
        {
            DeleteMixtureInvoker invoker = new DeleteMixtureInvoker();
            invoker.SetMixture(Mixture);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DeleteMixtureInvoker Create()
        {
            return new DeleteMixtureInvoker();
        }

        public DeleteMixtureInvoker SetMixture(Core.DataModel.DataReference Mixture)
        {
            _args["Mixture"] = Mixture;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(DeleteMixtureInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "DeleteMixture";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMixtureEntityReader
    {
        public const String TypeString = "DeleteMixture";

        public DeleteMixtureEntityReader(Core.DataModel.DataReference entityReference, Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("entityReference", "Expected entity of type DeleteMixture, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }

        protected readonly Core.DataModel.DataReference _entity;
        private readonly Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
