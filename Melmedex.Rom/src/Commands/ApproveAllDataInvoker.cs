using Melmedex.Core.Commands;

namespace Melmedex.Rom.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ApproveAllDataInvoker
    {
        public static string Name = "ApproveAllData";
        ArgumentDictionary _args = new ArgumentDictionary();


        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            var commandInvoker = new ApproveAllDataInvoker();
            return context.InvokeAsync(Name, commandInvoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var commandInvoker = new ApproveAllDataInvoker();
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static ApproveAllDataInvoker Create()
        {
            return new ApproveAllDataInvoker();
        }

    }
}
