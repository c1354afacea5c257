namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetChartDataQueryInvoker
    {
        public static string Name = "GetChartDataQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<Dictionary<string, object>> InvokeAsync(IQueryContext context,
            DataReference SourceData){
            var invoker = new GetChartDataQueryInvoker();
            invoker.SetSourceData(SourceData);
            Output<Dictionary<string, object>> output = new Output<Dictionary<string, object>>();
            invoker.SetData(output);
            context.InvokeAsync(Name, invoker._args);

            return output;
        }

        public static Dictionary<string, object> InvokeAndWait(IQueryContext context,
            DataReference SourceData){
            var invoker = new GetChartDataQueryInvoker();
            invoker.SetSourceData(SourceData);
            Output<Dictionary<string, object>> output = new Output<Dictionary<string, object>>();
            invoker.SetData(output);
            context.InvokeAsync(Name, invoker._args).Wait();

            return output.Get();
        }

        public static GetChartDataQueryInvoker Create(){
            return new GetChartDataQueryInvoker();
        }

        public GetChartDataQueryInvoker SetSourceData(DataReference SourceData){
            _args["SourceData"] = SourceData;
            return this;
        }

        public GetChartDataQueryInvoker SetData(Output<Dictionary<string, object>> Data){
            _args["Data"] = Data;
            return this;
        }

        public void InvokeAndWait(IQueryContext context){
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context){
            return context.InvokeAsync(Name, _args);
        }
    }

}
