namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteDPInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DesignPoint) {
            DeleteDPInvoker invoker = new DeleteDPInvoker();
            invoker.SetDesignPoint(DesignPoint);
            return context.InvokeAsync(DeleteDPInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DesignPoint) {
            DeleteDPInvoker invoker = new DeleteDPInvoker();
            invoker.SetDesignPoint(DesignPoint);
            context.InvokeAsync(DeleteDPInvoker.Name, invoker._args).Wait();
        }
        
        public static DeleteDPInvoker Create() {
            return new DeleteDPInvoker();
        }
        
        public DeleteDPInvoker SetDesignPoint(Melmedex.Core.DataModel.DataReference DesignPoint) {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }
        
        public static string Name = "DeleteDP";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(DeleteDPInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(DeleteDPInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
