namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetGeneratedChartDataEntityQueryInfoInvoker
    {
        public static string Name = "GetGeneratedChartDataEntityQueryInfo";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments){
            var invoker = new GetGeneratedChartDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments){
            var invoker = new GetGeneratedChartDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetGeneratedChartDataEntityQueryInfoInvoker Create(){
            return new GetGeneratedChartDataEntityQueryInfoInvoker();
        }

        public GetGeneratedChartDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container){
            _args["Container"] = Container;
            return this;
        }

        public GetGeneratedChartDataEntityQueryInfoInvoker SetEntity(DataReference Entity){
            _args["Entity"] = Entity;
            return this;
        }

        public GetGeneratedChartDataEntityQueryInfoInvoker SetQuery(object Query){
            _args["Query"] = Query;
            return this;
        }

        public GetGeneratedChartDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments){
            _args["QueryArguments"] = QueryArguments;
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
