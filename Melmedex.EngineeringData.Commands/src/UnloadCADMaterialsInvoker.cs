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

namespace Melmedex.EngineeringData.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnloadCADMaterialsInvoker
    {
        /// <summary>
        /// Invokes the "UnloadCADMaterials" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Source">externally supplied material information container name</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, System.String Source)
        {
            UnloadCADMaterialsInvoker invoker = new UnloadCADMaterialsInvoker();
            invoker.SetSource(Source);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "UnloadCADMaterials" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Source">externally supplied material information container name</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, System.String Source)
        {
            UnloadCADMaterialsInvoker invoker = new UnloadCADMaterialsInvoker();
            invoker.SetSource(Source);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UnloadCADMaterialsInvoker Create()
        {
            return new UnloadCADMaterialsInvoker();
        }

        public UnloadCADMaterialsInvoker SetSource(System.String Source)
        {
            _args["Source"] = Source;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(UnloadCADMaterialsInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "UnloadCADMaterials";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
