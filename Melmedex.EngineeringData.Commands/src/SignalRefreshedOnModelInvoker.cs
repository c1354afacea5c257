using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SignalRefreshedOnModelInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelRef) {
            var invoker = new Melmedex.EngineeringData.Commands.SignalRefreshedOnModelInvoker();
            invoker.SetModelRef(ModelRef);
            return context.InvokeAsync(SignalRefreshedOnModelInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelRef) {
            var invoker = new Melmedex.EngineeringData.Commands.SignalRefreshedOnModelInvoker();
            invoker.SetModelRef(ModelRef);
            context.InvokeAsync(SignalRefreshedOnModelInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.SignalRefreshedOnModelInvoker Create() {
            return new Melmedex.EngineeringData.Commands.SignalRefreshedOnModelInvoker(); 
        }
        public static string Name = "SignalRefreshedOnModel";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.SignalRefreshedOnModelInvoker SetModelRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelRef) {
            _args["ModelRef"] = ModelRef;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(SignalRefreshedOnModelInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(SignalRefreshedOnModelInvoker.Name, _args);
        }
    }
}
