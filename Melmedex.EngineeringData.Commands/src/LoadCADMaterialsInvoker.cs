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
    public class LoadCADMaterialsInvoker
    {
        /// <summary>
        /// Invokes the "LoadCADMaterials" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Source">externally supplied material information container name</param>
        /// <returns>An output from the command.</returns>
        public static EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(EDAutomation.IProtectedContext context, System.String Source)
        {
            LoadCADMaterialsInvoker invoker = new LoadCADMaterialsInvoker();
            invoker.SetSource(Source);
            EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> _Container_output = new EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetContainer(_Container_output);
            context.InvokeAsync(Name, invoker._args);
            return _Container_output;
        }

        /// <summary>
        /// Invokes the "LoadCADMaterials" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Source">externally supplied material information container name</param>
        /// <returns>The value of the command output.</returns>
        public static Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(EDAutomation.IProtectedContext context, System.String Source)
        {
            LoadCADMaterialsInvoker invoker = new LoadCADMaterialsInvoker();
            invoker.SetSource(Source);
            EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> _Container_output = new EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetContainer(_Container_output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _Container_output.Get();
        }

        public static LoadCADMaterialsInvoker Create()
        {
            return new LoadCADMaterialsInvoker();
        }

        public LoadCADMaterialsInvoker SetSource(System.String Source)
        {
            _args["Source"] = Source;
            return this;
        }

        public LoadCADMaterialsInvoker SetContainer(EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(LoadCADMaterialsInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "LoadCADMaterials";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
