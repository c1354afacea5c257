using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSourcesChangedInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers) {
            var invoker = new Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(SetSourcesChangedInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers) {
            var invoker = new Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(SetSourcesChangedInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker Create() {
            return new Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker(); 
        }
        public static string Name = "SetSourcesChanged";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public Melmedex.EngineeringData.Commands.SetSourcesChangedInvoker SetSourceContainers(object SourceContainers) {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(SetSourcesChangedInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(SetSourcesChangedInvoker.Name, _args);
        }
    }
}
