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
    public class LoadEngineeringDataLibraryInvoker
    {
        /// <summary>
        /// Invokes the "LoadEngineeringDataLibrary" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="container">The library container to be updated with contents from file</param>
        /// <param name="file">The library cache file from which to update contents into a container</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, Core.DataModel.ProjectSystem.DataContainerReference container, string file)
        {
            LoadEngineeringDataLibraryInvoker invoker = new LoadEngineeringDataLibraryInvoker();
            invoker.Setcontainer(container);
            invoker.Setfile(file);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "LoadEngineeringDataLibrary" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="container">The library container to be updated with contents from file</param>
        /// <param name="file">The library cache file from which to update contents into a container</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, Core.DataModel.ProjectSystem.DataContainerReference container, string file)
        {
            LoadEngineeringDataLibraryInvoker invoker = new LoadEngineeringDataLibraryInvoker();
            invoker.Setcontainer(container);
            invoker.Setfile(file);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static LoadEngineeringDataLibraryInvoker Create()
        {
            return new LoadEngineeringDataLibraryInvoker();
        }

        public LoadEngineeringDataLibraryInvoker Setcontainer(Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            _args["container"] = container;
            return this;
        }

        public LoadEngineeringDataLibraryInvoker Setfile(string file)
        {
            _args["file"] = file;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(LoadEngineeringDataLibraryInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "LoadEngineeringDataLibrary";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
