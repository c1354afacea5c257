namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditPerformanceMapInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditPerformanceMapInvoker invoker = new EditPerformanceMapInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(EditPerformanceMapInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditPerformanceMapInvoker invoker = new EditPerformanceMapInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(EditPerformanceMapInvoker.Name, invoker._args).Wait();
        }
        
        public static EditPerformanceMapInvoker Create() {
            return new EditPerformanceMapInvoker();
        }
        
        public EditPerformanceMapInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public static string Name = "EditPerformanceMap";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(EditPerformanceMapInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(EditPerformanceMapInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
