namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolverFilesForResumeInvoker
    {
        public static string Name = "GetSolverFilesForResume";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSolverFilesForResumeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> SolverFiles = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetSolverFiles(SolverFiles);
    
            context.InvokeAsync(GetSolverFilesForResumeInvoker.Name, invoker._args);
            return SolverFiles;
        }
    
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSolverFilesForResumeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> SolverFiles = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invoker.SetSolverFiles(SolverFiles);
    
            context.InvokeAsync(GetSolverFilesForResumeInvoker.Name, invoker._args).Wait();
            return SolverFiles.Get();
        }
    
        public static GetSolverFilesForResumeInvoker Create()
        {
            return new GetSolverFilesForResumeInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSolverFilesForResumeInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetSolverFilesForResumeInvoker SetSolverFiles(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> SolverFiles)
        {
            _args["SolverFiles"] = SolverFiles;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSolverFilesForResumeInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSolverFilesForResumeInvoker.Name, _args);
        }
    }
}
