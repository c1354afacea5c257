namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditMeshInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool TopologySuspended) {
            EditMeshInvoker invoker = new EditMeshInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            invoker.SetTopologySuspended(TopologySuspended);
            return context.InvokeAsync(EditMeshInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool TopologySuspended) {
            EditMeshInvoker invoker = new EditMeshInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            invoker.SetTopologySuspended(TopologySuspended);
            context.InvokeAsync(EditMeshInvoker.Name, invoker._args).Wait();
        }
        
        public static EditMeshInvoker Create() {
            return new EditMeshInvoker();
        }
        
        public EditMeshInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public EditMeshInvoker SetInteractive(bool Interactive) {
            _args["Interactive"] = Interactive;
            return this;
        }
        
        public EditMeshInvoker SetTopologySuspended(bool TopologySuspended) {
            _args["TopologySuspended"] = TopologySuspended;
            return this;
        }
        
        public static string Name = "EditMesh";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(EditMeshInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(EditMeshInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
