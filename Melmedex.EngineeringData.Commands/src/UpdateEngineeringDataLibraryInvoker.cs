using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateEngineeringDataLibraryInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var invoker = new Melmedex.EngineeringData.Commands.UpdateEngineeringDataLibraryInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(UpdateEngineeringDataLibraryInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var invoker = new Melmedex.EngineeringData.Commands.UpdateEngineeringDataLibraryInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(UpdateEngineeringDataLibraryInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.UpdateEngineeringDataLibraryInvoker Create() {
            return new Melmedex.EngineeringData.Commands.UpdateEngineeringDataLibraryInvoker(); 
        }
        public static string Name = "UpdateEngineeringDataLibrary";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.UpdateEngineeringDataLibraryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(UpdateEngineeringDataLibraryInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(UpdateEngineeringDataLibraryInvoker.Name, _args);
        }
    }
}
