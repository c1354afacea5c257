namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditBladeDesignInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditBladeDesignInvoker invoker = new EditBladeDesignInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(EditBladeDesignInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            EditBladeDesignInvoker invoker = new EditBladeDesignInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(EditBladeDesignInvoker.Name, invoker._args).Wait();
        }
        
        public static EditBladeDesignInvoker Create() {
            return new EditBladeDesignInvoker();
        }
        
        public EditBladeDesignInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public static string Name = "EditBladeDesign";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(EditBladeDesignInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(EditBladeDesignInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
