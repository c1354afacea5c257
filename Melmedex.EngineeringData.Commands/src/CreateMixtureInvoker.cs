using System;
using System.Linq;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMixtureInvoker
    {
        /// <summary>
        /// Invokes the "CreateMixture" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="EngDataContainer">Reference to the engineering data container in which to create the mixture</param>
        /// <param name="Name">Name of the mixture to create</param>
        /// <param name="MaterialList">references of materials to include in the mixture</param>
        /// <returns>An output from the command.</returns>
        public static EDAutomation.Output<Core.DataModel.DataReference> InvokeAsync(EDAutomation.IProtectedContext context, Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer, System.String Name, Core.DataModel.DataReferenceSet MaterialList)
        {
            CreateMixtureInvoker invoker = new CreateMixtureInvoker();
            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetName(Name);
            invoker.SetMaterialList(MaterialList);
            EDAutomation.Output<Core.DataModel.DataReference> _createdMixture_output = new EDAutomation.Output<Core.DataModel.DataReference>();
            invoker.SetcreatedMixture(_createdMixture_output);
            context.InvokeAsync(CreateMixtureInvoker.Name, invoker._args);
            return _createdMixture_output;
        }

        /// <summary>
        /// Invokes the "CreateMixture" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="EngDataContainer">Reference to the engineering data container in which to create the mixture</param>
        /// <param name="Name">Name of the mixture to create</param>
        /// <param name="MaterialList">references of materials to include in the mixture</param>
        /// <returns>The value of the command output.</returns>
        public static Core.DataModel.DataReference InvokeAndWait(EDAutomation.IProtectedContext context, Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer, System.String Name, Core.DataModel.DataReferenceSet MaterialList)
        {
            CreateMixtureInvoker invoker = new CreateMixtureInvoker();
            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetName(Name);
            invoker.SetMaterialList(MaterialList);
            EDAutomation.Output<Core.DataModel.DataReference> _createdMixture_output = new EDAutomation.Output<Core.DataModel.DataReference>();
            invoker.SetcreatedMixture(_createdMixture_output);
            context.InvokeAsync(CreateMixtureInvoker.Name, invoker._args).Wait();
            return _createdMixture_output.Get();
        }

        public static CreateMixtureInvoker Create()
        {
            return new CreateMixtureInvoker();
        }

        public CreateMixtureInvoker SetEngDataContainer(Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer)
        {
            _args["EngDataContainer"] = EngDataContainer;
            return this;
        }

        public CreateMixtureInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateMixtureInvoker SetMaterialList(Core.DataModel.DataReferenceSet MaterialList)
        {
            _args["MaterialList"] = MaterialList;
            return this;
        }

        public CreateMixtureInvoker SetcreatedMixture(EDAutomation.Output<Core.DataModel.DataReference> createdMixture)
        {
            _args["createdMixture"] = createdMixture;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(CreateMixtureInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "CreateMixture";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
