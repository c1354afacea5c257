namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFileSummaryJsonInvoker
    {
        public static string Name = "GetFileSummaryJson";
    
        public static Melmedex.Core.Commands.Output<System.String> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String FilePath)
        {
            var invoker = new GetFileSummaryJsonInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<System.String> JsonSummary = new Melmedex.Core.Commands.Output<System.String>();
            invoker.SetJsonSummary(JsonSummary);
    
            context.InvokeAsync(GetFileSummaryJsonInvoker.Name, invoker._args);
            return JsonSummary;
        }
    
        public static System.String InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String FilePath)
        {
            var invoker = new GetFileSummaryJsonInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<System.String> JsonSummary = new Melmedex.Core.Commands.Output<System.String>();
            invoker.SetJsonSummary(JsonSummary);
    
            context.InvokeAsync(GetFileSummaryJsonInvoker.Name, invoker._args).Wait();
            return JsonSummary.Get();
        }
    
        public static GetFileSummaryJsonInvoker Create()
        {
            return new GetFileSummaryJsonInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetFileSummaryJsonInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
    
        public GetFileSummaryJsonInvoker SetJsonSummary(Melmedex.Core.Commands.Output<System.String> JsonSummary)
        {
            _args["JsonSummary"] = JsonSummary;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetFileSummaryJsonInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetFileSummaryJsonInvoker.Name, _args);
        }
    }
}
