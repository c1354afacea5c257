namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCurveFitQueryInvoker
    {
        public static string Name = "GetCurveFitQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IQueryContext context,
            DataReference MaterialPropertyData){
            var invoker = new GetCurveFitQueryInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetCurveFit(output);
            context.InvokeAsync(Name, invoker._args);

            return output;
        }

        public static DataReference InvokeAndWait(IQueryContext context,
            DataReference MaterialPropertyData){
            var invoker = new GetCurveFitQueryInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetCurveFit(output);
            context.InvokeAsync(Name, invoker._args).Wait();

            return output.Get();
        }

        public static GetCurveFitQueryInvoker Create(){
            return new GetCurveFitQueryInvoker();
        }

        public GetCurveFitQueryInvoker SetMaterialPropertyData(DataReference MaterialPropertyData){
            _args["MaterialPropertyData"] = MaterialPropertyData;
            return this;
        }

        public GetCurveFitQueryInvoker SetCurveFit(Output<DataReference> CurveFit){
            _args["CurveFit"] = CurveFit;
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
