using System;
using System.CodeDom.Compiler;

using Core = Melmedex.Core;
using DM = Melmedex.Core.DataModel;
using Prj = Melmedex.Core.DataModel.ProjectSystem;
using EDAutomation = Melmedex.Core.Commands;
using EDCore = Melmedex.EngineeringData.Core;
using EDState = Melmedex.EngineeringData.State;
using EDData = Melmedex.EngineeringData.DataModel;
using EDLib = Melmedex.EngineeringData.Library;
using EDProj = Melmedex.EngineeringData.ProjectSchematic;
using EDStorage = Melmedex.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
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
