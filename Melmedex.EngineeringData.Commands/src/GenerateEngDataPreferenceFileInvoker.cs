namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateEngDataPreferenceFileInvoker
    {
        public static string Name = "GenerateEngDataPreferenceFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            string ExportDirectory){
            var invoker = new GenerateEngDataPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context,
            string ExportDirectory){
            var invoker = new GenerateEngDataPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GenerateEngDataPreferenceFileInvoker Create(){
            return new GenerateEngDataPreferenceFileInvoker();
        }

        public GenerateEngDataPreferenceFileInvoker SetExportDirectory(string ExportDirectory){
            _args["ExportDirectory"] = ExportDirectory;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context){
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context){
            return context.InvokeAsync(Name, _args);
        }
    }

}
