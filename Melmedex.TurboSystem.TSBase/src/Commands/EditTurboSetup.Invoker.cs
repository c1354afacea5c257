namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditTurboSetupInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditTurboSetupInvoker invoker = new EditTurboSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(EditTurboSetupInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditTurboSetupInvoker invoker = new EditTurboSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(EditTurboSetupInvoker.Name, invoker._args).Wait();
        }
        
        public static EditTurboSetupInvoker Create() {
            return new EditTurboSetupInvoker();
        }
        
        public EditTurboSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public static string Name = "EditTurboSetup";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(EditTurboSetupInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(EditTurboSetupInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
