namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetProjectDataEntityQueryInfoInvoker
    {
        public static string Name = "GetProjectDataEntityQueryInfo";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            object Query,
            object QueryArguments){
            var invoker = new GetProjectDataEntityQueryInfoInvoker();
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
            var invoker = new GetProjectDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetProjectDataEntityQueryInfoInvoker Create(){
            return new GetProjectDataEntityQueryInfoInvoker();
        }

        public GetProjectDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container){
            _args["Container"] = Container;
            return this;
        }

        public GetProjectDataEntityQueryInfoInvoker SetEntity(DataReference Entity){
            _args["Entity"] = Entity;
            return this;
        }

        public GetProjectDataEntityQueryInfoInvoker SetQuery(object Query){
            _args["Query"] = Query;
            return this;
        }

        public GetProjectDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments){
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
