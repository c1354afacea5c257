namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditVistaToolsBladeDesignInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditVistaToolsBladeDesignInvoker invoker = new EditVistaToolsBladeDesignInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(EditVistaToolsBladeDesignInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditVistaToolsBladeDesignInvoker invoker = new EditVistaToolsBladeDesignInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(EditVistaToolsBladeDesignInvoker.Name, invoker._args).Wait();
        }
        
        public static EditVistaToolsBladeDesignInvoker Create() {
            return new EditVistaToolsBladeDesignInvoker();
        }
        
        public EditVistaToolsBladeDesignInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public static string Name = "EditVistaToolsBladeDesign";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(EditVistaToolsBladeDesignInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(EditVistaToolsBladeDesignInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
