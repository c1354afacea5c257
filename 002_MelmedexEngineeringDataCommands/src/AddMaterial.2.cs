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
    public class AddMaterialInvoker
    {
        /// <summary>
        /// Invokes the "AddMaterial" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object in which to add the material</param>
        /// <param name="Material">material object of material to add</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture, Core.DataModel.DataReference Material)
        {
            AddMaterialInvoker invoker = new AddMaterialInvoker();
            invoker.SetMixture(Mixture);
            invoker.SetMaterial(Material);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "AddMaterial" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object in which to add the material</param>
        /// <param name="Material">material object of material to add</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture, Core.DataModel.DataReference Material)
        {
            AddMaterialInvoker invoker = new AddMaterialInvoker();
            invoker.SetMixture(Mixture);
            invoker.SetMaterial(Material);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AddMaterialInvoker Create()
        {
            return new AddMaterialInvoker();
        }

        public AddMaterialInvoker SetMixture(Core.DataModel.DataReference Mixture)
        {
            _args["Mixture"] = Mixture;
            return this;
        }

        public AddMaterialInvoker SetMaterial(Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(AddMaterialInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "AddMaterial";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddMaterialEntityReader
    {
        public const String TypeString = "AddMaterial";

        public AddMaterialEntityReader(Core.DataModel.DataReference entityReference, Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("entityReference", "Expected entity of type AddMaterial, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }

        protected readonly Core.DataModel.DataReference _entity;
        private readonly Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
