namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetEngineeringDataCellPropertyQueryInvoker
    {
        public static string Name = "GetEngineeringDataCellPropertyQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IQueryContext context,
            DataContainerReference Container,
            Output<DataReference> PropertiesEntity){
            var invoker = new GetEngineeringDataCellPropertyQueryInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context,
            DataContainerReference Container,
            Output<DataReference> PropertiesEntity){
            var invoker = new GetEngineeringDataCellPropertyQueryInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetEngineeringDataCellPropertyQueryInvoker Create(){
            return new GetEngineeringDataCellPropertyQueryInvoker();
        }

        public GetEngineeringDataCellPropertyQueryInvoker SetContainer(DataContainerReference Container){
            _args["Container"] = Container;
            return this;
        }

        public GetEngineeringDataCellPropertyQueryInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity){
            _args["PropertiesEntity"] = PropertiesEntity;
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
