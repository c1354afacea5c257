namespace Melmedex.TurboSystem.TSBase.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// This is the invoker's class
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateTurboMeshUserDataInvoker {
        
        public static string Name = "DuplicateTurboMeshUserData";
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataInvoker invoker = new DuplicateTurboMeshUserDataInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainer(SourceContainer);
            // Call the Command from the context.
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataInvoker invoker = new DuplicateTurboMeshUserDataInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainer(SourceContainer);
            // Call the Command from the context.
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static DuplicateTurboMeshUserDataInvoker Create() {
            return new DuplicateTurboMeshUserDataInvoker();
        }
        
        public DuplicateTurboMeshUserDataInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public DuplicateTurboMeshUserDataInvoker SetSourceContainer(DataContainerReference SourceContainer) {
            this._args["SourceContainer"] = SourceContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            // Call the Command from the context.
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            // Call the Command from the context.
            return context.InvokeAsync(Name, _args);
        }
    }
}
