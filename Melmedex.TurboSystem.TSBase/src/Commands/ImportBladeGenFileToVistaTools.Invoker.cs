namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportBladeGenFileToVistaToolsInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FileName) {
            ImportBladeGenFileToVistaToolsInvoker invoker = new ImportBladeGenFileToVistaToolsInvoker();
            invoker.SetContainer(Container);
            invoker.SetFileName(FileName);
            return context.InvokeAsync(ImportBladeGenFileToVistaToolsInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FileName) {
            ImportBladeGenFileToVistaToolsInvoker invoker = new ImportBladeGenFileToVistaToolsInvoker();
            invoker.SetContainer(Container);
            invoker.SetFileName(FileName);
            context.InvokeAsync(ImportBladeGenFileToVistaToolsInvoker.Name, invoker._args).Wait();
        }
        
        public static ImportBladeGenFileToVistaToolsInvoker Create() {
            return new ImportBladeGenFileToVistaToolsInvoker();
        }
        
        public ImportBladeGenFileToVistaToolsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public ImportBladeGenFileToVistaToolsInvoker SetFileName(string FileName) {
            _args["FileName"] = FileName;
            return this;
        }
        
        public static string Name = "ImportBladeGenFileToVistaTools";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(ImportBladeGenFileToVistaToolsInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(ImportBladeGenFileToVistaToolsInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
