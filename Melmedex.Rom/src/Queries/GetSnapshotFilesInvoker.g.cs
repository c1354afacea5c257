namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSnapshotFilesInvoker
    {
        public static string Name = "GetSnapshotFiles";
    
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSnapshotFilesInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> SnapshotFilesOutput = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            invoker.SetSnapshotFilesOutput(SnapshotFilesOutput);
    
            context.InvokeAsync(GetSnapshotFilesInvoker.Name, invoker._args);
            return SnapshotFilesOutput;
        }
    
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSnapshotFilesInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> SnapshotFilesOutput = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            invoker.SetSnapshotFilesOutput(SnapshotFilesOutput);
    
            context.InvokeAsync(GetSnapshotFilesInvoker.Name, invoker._args).Wait();
            return SnapshotFilesOutput.Get();
        }
    
        public static GetSnapshotFilesInvoker Create()
        {
            return new GetSnapshotFilesInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSnapshotFilesInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetSnapshotFilesInvoker SetSnapshotFilesOutput(Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> SnapshotFilesOutput)
        {
            _args["SnapshotFilesOutput"] = SnapshotFilesOutput;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSnapshotFilesInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSnapshotFilesInvoker.Name, _args);
        }
    }
}
