namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMeshFileInvoker
    {
        public static string Name = "GetMeshFile";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetMeshFileInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> MeshFileOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetMeshFileOutput(MeshFileOutput);
    
            context.InvokeAsync(GetMeshFileInvoker.Name, invoker._args);
            return MeshFileOutput;
        }
    
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetMeshFileInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> MeshFileOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetMeshFileOutput(MeshFileOutput);
    
            context.InvokeAsync(GetMeshFileInvoker.Name, invoker._args).Wait();
            return MeshFileOutput.Get();
        }
    
        public static GetMeshFileInvoker Create()
        {
            return new GetMeshFileInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetMeshFileInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetMeshFileInvoker SetMeshFileOutput(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> MeshFileOutput)
        {
            _args["MeshFileOutput"] = MeshFileOutput;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetMeshFileInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetMeshFileInvoker.Name, _args);
        }
    }
}
