namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetProducingSolverSystemsInvoker
    {
        public static string Name = "GetProducingSolverSystems";
    
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            var invoker = new GetProducingSolverSystemsInvoker();
            Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> SolverSystemIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>>();
            invoker.SetSolverSystemIds(SolverSystemIds);
    
            context.InvokeAsync(GetProducingSolverSystemsInvoker.Name, invoker._args);
            return SolverSystemIds;
        }
    
        public static System.Collections.Generic.IEnumerable<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            var invoker = new GetProducingSolverSystemsInvoker();
            Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> SolverSystemIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>>();
            invoker.SetSolverSystemIds(SolverSystemIds);
    
            context.InvokeAsync(GetProducingSolverSystemsInvoker.Name, invoker._args).Wait();
            return SolverSystemIds.Get();
        }
    
        public static GetProducingSolverSystemsInvoker Create()
        {
            return new GetProducingSolverSystemsInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetProducingSolverSystemsInvoker SetSolverSystemIds(System.Object SolverSystemIds)
        {
            _args["SolverSystemIds"] = SolverSystemIds;
            return this;
        }
    }
}
