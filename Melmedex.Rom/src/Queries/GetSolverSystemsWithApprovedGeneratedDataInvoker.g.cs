namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolverSystemsWithApprovedGeneratedDataInvoker
    {
        public static string Name = "GetSolverSystemsWithApprovedGeneratedData";
    
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            var invoker = new GetSolverSystemsWithApprovedGeneratedDataInvoker();
            Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> SolverSystemIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>>();
            invoker.SetSolverSystemIds(SolverSystemIds);
    
            context.InvokeAsync(GetSolverSystemsWithApprovedGeneratedDataInvoker.Name, invoker._args);
            return SolverSystemIds;
        }
    
        public static System.Collections.Generic.IEnumerable<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            var invoker = new GetSolverSystemsWithApprovedGeneratedDataInvoker();
            Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>> SolverSystemIds = new Melmedex.Core.Commands.Output<System.Collections.Generic.IEnumerable<System.String>>();
            invoker.SetSolverSystemIds(SolverSystemIds);
    
            context.InvokeAsync(GetSolverSystemsWithApprovedGeneratedDataInvoker.Name, invoker._args).Wait();
            return SolverSystemIds.Get();
        }
    
        public static GetSolverSystemsWithApprovedGeneratedDataInvoker Create()
        {
            return new GetSolverSystemsWithApprovedGeneratedDataInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSolverSystemsWithApprovedGeneratedDataInvoker SetSolverSystemIds(System.Object SolverSystemIds)
        {
            _args["SolverSystemIds"] = SolverSystemIds;
            return this;
        }
    }
}
