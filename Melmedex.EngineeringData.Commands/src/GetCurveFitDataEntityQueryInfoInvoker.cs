namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCurveFitDataEntityQueryInfoInvoker
    {
        public static string Name = "GetCurveFitDataEntityQueryInfo";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments){
            var invoker = new GetCurveFitDataEntityQueryInfoInvoker();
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
            var invoker = new GetCurveFitDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetCurveFitDataEntityQueryInfoInvoker Create(){
            return new GetCurveFitDataEntityQueryInfoInvoker();
        }

        public GetCurveFitDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container){
            _args["Container"] = Container;
            return this;
        }

        public GetCurveFitDataEntityQueryInfoInvoker SetEntity(DataReference Entity){
            _args["Entity"] = Entity;
            return this;
        }

        public GetCurveFitDataEntityQueryInfoInvoker SetQuery(object Query){
            _args["Query"] = Query;
            return this;
        }

        public GetCurveFitDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments){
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
