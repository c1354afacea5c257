namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportBladeGenFileToNewSystemCommandInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath) {
            ImportBladeGenFileToNewSystemCommandInvoker invoker = new ImportBladeGenFileToNewSystemCommandInvoker();
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(ImportBladeGenFileToNewSystemCommandInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath) {
            ImportBladeGenFileToNewSystemCommandInvoker invoker = new ImportBladeGenFileToNewSystemCommandInvoker();
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(ImportBladeGenFileToNewSystemCommandInvoker.Name, invoker._args).Wait();
        }
        
        public static ImportBladeGenFileToNewSystemCommandInvoker Create() {
            return new ImportBladeGenFileToNewSystemCommandInvoker();
        }
        
        public ImportBladeGenFileToNewSystemCommandInvoker SetFilePath(string FilePath) {
            _args["FilePath"] = FilePath;
            return this;
        }
        
        public static string Name = "ImportBladeGenFileToNewSystemCommand";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(ImportBladeGenFileToNewSystemCommandInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(ImportBladeGenFileToNewSystemCommandInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
