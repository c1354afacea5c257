namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSnapshotProductionRequestInvoker
    {
        public static string Name = "GetSnapshotProductionRequest";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.SnapshotRequest> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            var invoker = new GetSnapshotProductionRequestInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            invoker.SetDesignPoint(DesignPoint);
            Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.SnapshotRequest> Request = new Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.SnapshotRequest>();
            invoker.SetRequest(Request);
    
            context.InvokeAsync(GetSnapshotProductionRequestInvoker.Name, invoker._args);
            return Request;
        }
    
        public static Melmedex.Rom.Communication.SnapshotRequest InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            var invoker = new GetSnapshotProductionRequestInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            invoker.SetDesignPoint(DesignPoint);
            Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.SnapshotRequest> Request = new Melmedex.Core.Commands.Output<Melmedex.Rom.Communication.SnapshotRequest>();
            invoker.SetRequest(Request);
    
            context.InvokeAsync(GetSnapshotProductionRequestInvoker.Name, invoker._args).Wait();
            return Request.Get();
        }
    
        public static GetSnapshotProductionRequestInvoker Create()
        {
            return new GetSnapshotProductionRequestInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSnapshotProductionRequestInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetSnapshotProductionRequestInvoker SetDesignPoint(Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }
    
        public GetSnapshotProductionRequestInvoker SetRequest(System.Object Request)
        {
            _args["Request"] = Request;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSnapshotProductionRequestInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSnapshotProductionRequestInvoker.Name, _args);
        }
    }
}
