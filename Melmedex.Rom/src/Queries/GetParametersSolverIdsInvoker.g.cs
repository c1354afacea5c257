namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetParametersSolverIdsInvoker
    {
        public static string Name = "GetParametersSolverIds";
    
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetParametersSolverIdsInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>> ParametersSolverIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>>();
            invoker.SetParametersSolverIds(ParametersSolverIds);
    
            context.InvokeAsync(GetParametersSolverIdsInvoker.Name, invoker._args);
            return ParametersSolverIds;
        }
    
        public static System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetParametersSolverIdsInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>> ParametersSolverIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>>();
            invoker.SetParametersSolverIds(ParametersSolverIds);
    
            context.InvokeAsync(GetParametersSolverIdsInvoker.Name, invoker._args).Wait();
            return ParametersSolverIds.Get();
        }
    
        public static GetParametersSolverIdsInvoker Create()
        {
            return new GetParametersSolverIdsInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetParametersSolverIdsInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetParametersSolverIdsInvoker SetParametersSolverIds(Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.String>> ParametersSolverIds)
        {
            _args["ParametersSolverIds"] = ParametersSolverIds;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetParametersSolverIdsInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetParametersSolverIdsInvoker.Name, _args);
        }
    }
}
