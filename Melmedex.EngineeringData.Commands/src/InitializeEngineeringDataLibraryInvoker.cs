using System;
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
    public class InitializeEngineeringDataLibraryInvoker
    {
        /// <summary>
        /// Invokes the "InitializeEngineeringDataLibrary" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Name">Name of the library container</param>
        /// <param name="LoadDefaultResource">Whether to load the default resource</param>
        /// <param name="CreatedContainer">Created library container</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, string Name, bool LoadDefaultResource, EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            InitializeEngineeringDataLibraryInvoker invoker = new InitializeEngineeringDataLibraryInvoker();
            invoker.SetName(Name);
            invoker.SetLoadDefaultResource(LoadDefaultResource);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(InitializeEngineeringDataLibraryInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "InitializeEngineeringDataLibrary" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Name">Name of the library container</param>
        /// <param name="LoadDefaultResource">Whether to load the default resource</param>
        /// <param name="CreatedContainer">Created library container</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, string Name, bool LoadDefaultResource, EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            InitializeEngineeringDataLibraryInvoker invoker = new InitializeEngineeringDataLibraryInvoker();
            invoker.SetName(Name);
            invoker.SetLoadDefaultResource(LoadDefaultResource);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(InitializeEngineeringDataLibraryInvoker.Name, invoker._args).Wait();
        }

        public static InitializeEngineeringDataLibraryInvoker Create()
        {
            return new InitializeEngineeringDataLibraryInvoker();
        }

        public InitializeEngineeringDataLibraryInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public InitializeEngineeringDataLibraryInvoker SetLoadDefaultResource(bool LoadDefaultResource)
        {
            _args["LoadDefaultResource"] = LoadDefaultResource;
            return this;
        }

        public InitializeEngineeringDataLibraryInvoker SetCreatedContainer(EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(InitializeEngineeringDataLibraryInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "InitializeEngineeringDataLibrary";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
