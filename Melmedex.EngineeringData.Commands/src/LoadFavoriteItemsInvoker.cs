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
    public class LoadFavoriteItemsInvoker
    {
        /// <summary>
        /// Invokes the "LoadFavoriteItems" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <returns>An output from the command.</returns>
        public static EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(EDAutomation.IProtectedContext context)
        {
            LoadFavoriteItemsInvoker invoker = new LoadFavoriteItemsInvoker();
            EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> _Favorites_output = new EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetFavorites(_Favorites_output);
            context.InvokeAsync(Name, invoker._args);
            return _Favorites_output;
        }

        /// <summary>
        /// Invokes the "LoadFavoriteItems" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <returns>The value of the command output.</returns>
        public static Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            LoadFavoriteItemsInvoker invoker = new LoadFavoriteItemsInvoker();
            EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> _Favorites_output = new EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetFavorites(_Favorites_output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _Favorites_output.Get();
        }

        public static LoadFavoriteItemsInvoker Create()
        {
            return new LoadFavoriteItemsInvoker();
        }

        public LoadFavoriteItemsInvoker SetFavorites(EDAutomation.Output<Core.DataModel.ProjectSystem.DataContainerReference> Favorites)
        {
            _args["Favorites"] = Favorites;
            return this;
        }

        public static String Name = "LoadFavoriteItems";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
}
