namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitExternalAppInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool ExitApp) {
            ExitExternalAppInvoker invoker = new ExitExternalAppInvoker();
            invoker.SetContainer(Container);
            invoker.SetExitApp(ExitApp);
            return context.InvokeAsync(ExitExternalAppInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool ExitApp) {
            ExitExternalAppInvoker invoker = new ExitExternalAppInvoker();
            invoker.SetContainer(Container);
            invoker.SetExitApp(ExitApp);
            context.InvokeAsync(ExitExternalAppInvoker.Name, invoker._args).Wait();
        }
        
        public static ExitExternalAppInvoker Create() {
            return new ExitExternalAppInvoker();
        }
        
        public ExitExternalAppInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public ExitExternalAppInvoker SetExitApp(bool ExitApp) {
            _args["ExitApp"] = ExitApp;
            return this;
        }
        
        public static string Name = "ExitExternalApp";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(ExitExternalAppInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(ExitExternalAppInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
