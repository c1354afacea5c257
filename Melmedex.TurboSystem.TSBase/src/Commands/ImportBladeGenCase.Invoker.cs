namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportBladeGenCaseInvoker {
        
        public static Melmedex.Core.Commands.Output<string[]> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath) {
            ImportBladeGenCaseInvoker invoker = new ImportBladeGenCaseInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<string[]> retval = new Melmedex.Core.Commands.Output<string[]>();
            invoker.SetBladerowNames(retval);
            context.InvokeAsync(ImportBladeGenCaseInvoker.Name, invoker._args);
            return retval;
        }
        
        public static string[] InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath) {
            ImportBladeGenCaseInvoker invoker = new ImportBladeGenCaseInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<string[]> retval = new Melmedex.Core.Commands.Output<string[]>();
            invoker.SetBladerowNames(retval);
            context.InvokeAsync(ImportBladeGenCaseInvoker.Name, invoker._args).Wait();
            return retval.Get();
        }
        
        public static ImportBladeGenCaseInvoker Create() {
            return new ImportBladeGenCaseInvoker();
        }
        
        public ImportBladeGenCaseInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public ImportBladeGenCaseInvoker SetFilePath(string FilePath) {
            _args["FilePath"] = FilePath;
            return this;
        }
        
        public ImportBladeGenCaseInvoker SetBladerowNames(Melmedex.Core.Commands.Output<string[]> BladerowNames) {
            _args["BladerowNames"] = BladerowNames;
            return this;
        }
        
        public static string Name = "ImportBladeGenCase";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(ImportBladeGenCaseInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(ImportBladeGenCaseInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
