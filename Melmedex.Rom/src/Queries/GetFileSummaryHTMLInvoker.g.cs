namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFileSummaryHTMLInvoker
    {
        public static string Name = "GetFileSummaryHTML";
    
        public static Melmedex.Core.Commands.Output<System.String> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String FilePath)
        {
            var invoker = new GetFileSummaryHTMLInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<System.String> HTMLSummary = new Melmedex.Core.Commands.Output<System.String>();
            invoker.SetHTMLSummary(HTMLSummary);
    
            context.InvokeAsync(GetFileSummaryHTMLInvoker.Name, invoker._args);
            return HTMLSummary;
        }
    
        public static System.String InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String FilePath)
        {
            var invoker = new GetFileSummaryHTMLInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<System.String> HTMLSummary = new Melmedex.Core.Commands.Output<System.String>();
            invoker.SetHTMLSummary(HTMLSummary);
    
            context.InvokeAsync(GetFileSummaryHTMLInvoker.Name, invoker._args).Wait();
            return HTMLSummary.Get();
        }
    
        public static GetFileSummaryHTMLInvoker Create()
        {
            return new GetFileSummaryHTMLInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetFileSummaryHTMLInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
    
        public GetFileSummaryHTMLInvoker SetHTMLSummary(Melmedex.Core.Commands.Output<System.String> HTMLSummary)
        {
            _args["HTMLSummary"] = HTMLSummary;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetFileSummaryHTMLInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetFileSummaryHTMLInvoker.Name, _args);
        }
    }
}
