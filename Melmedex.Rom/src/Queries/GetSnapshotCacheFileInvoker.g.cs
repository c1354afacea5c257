namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSnapshotCacheFileInvoker
    {
        public static string Name = "GetSnapshotCacheFile";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSnapshotCacheFileInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SnapshotCacheFile = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetSnapshotCacheFile(SnapshotCacheFile);
    
            context.InvokeAsync(GetSnapshotCacheFileInvoker.Name, invoker._args);
            return SnapshotCacheFile;
        }
    
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSnapshotCacheFileInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SnapshotCacheFile = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetSnapshotCacheFile(SnapshotCacheFile);
    
            context.InvokeAsync(GetSnapshotCacheFileInvoker.Name, invoker._args).Wait();
            return SnapshotCacheFile.Get();
        }
    
        public static GetSnapshotCacheFileInvoker Create()
        {
            return new GetSnapshotCacheFileInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSnapshotCacheFileInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetSnapshotCacheFileInvoker SetSnapshotCacheFile(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SnapshotCacheFile)
        {
            _args["SnapshotCacheFile"] = SnapshotCacheFile;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSnapshotCacheFileInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSnapshotCacheFileInvoker.Name, _args);
        }
    }
}
