namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DisplayTurboSetupResultsInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> TFFsystems) {
            DisplayTurboSetupResultsInvoker invoker = new DisplayTurboSetupResultsInvoker();
            invoker.SetContainer(Container);
            invoker.SetTFFsystems(TFFsystems);
            return context.InvokeAsync(DisplayTurboSetupResultsInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> TFFsystems) {
            DisplayTurboSetupResultsInvoker invoker = new DisplayTurboSetupResultsInvoker();
            invoker.SetContainer(Container);
            invoker.SetTFFsystems(TFFsystems);
            context.InvokeAsync(DisplayTurboSetupResultsInvoker.Name, invoker._args).Wait();
        }
        
        public static DisplayTurboSetupResultsInvoker Create() {
            return new DisplayTurboSetupResultsInvoker();
        }
        
        public DisplayTurboSetupResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public DisplayTurboSetupResultsInvoker SetTFFsystems(System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> TFFsystems) {
            _args["TFFsystems"] = TFFsystems;
            return this;
        }
        
        public static string Name = "DisplayTurboSetupResults";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(DisplayTurboSetupResultsInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(DisplayTurboSetupResultsInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
