namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMeshProductionRequestInvoker
    {
        public static string Name = "GetMeshProductionRequest";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.MeshRequest> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetMeshProductionRequestInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.MeshRequest> Request = new Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.MeshRequest>();
            invoker.SetRequest(Request);
    
            context.InvokeAsync(GetMeshProductionRequestInvoker.Name, invoker._args);
            return Request;
        }
    
        public static Melmedex.Rom.Communication.MeshRequest InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetMeshProductionRequestInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.MeshRequest> Request = new Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.MeshRequest>();
            invoker.SetRequest(Request);
    
            context.InvokeAsync(GetMeshProductionRequestInvoker.Name, invoker._args).Wait();
            return Request.Get();
        }
    
        public static GetMeshProductionRequestInvoker Create()
        {
            return new GetMeshProductionRequestInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetMeshProductionRequestInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetMeshProductionRequestInvoker SetRequest(System.Object Request)
        {
            _args["Request"] = Request;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetMeshProductionRequestInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetMeshProductionRequestInvoker.Name, _args);
        }
    }
}
