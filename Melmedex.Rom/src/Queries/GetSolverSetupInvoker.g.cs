namespace Melmedex.Rom.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolverSetupInvoker
    {
        public static string Name = "GetSolverSetup";
    
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSolverSetupInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Setup = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetSetup(Setup);
    
            context.InvokeAsync(GetSolverSetupInvoker.Name, invoker._args);
            return Setup;
        }
    
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.String SolverSystemId)
        {
            var invoker = new GetSolverSetupInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Setup = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetSetup(Setup);
    
            context.InvokeAsync(GetSolverSetupInvoker.Name, invoker._args).Wait();
            return Setup.Get();
        }
    
        public static GetSolverSetupInvoker Create()
        {
            return new GetSolverSetupInvoker();
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    
        public GetSolverSetupInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
    
        public GetSolverSetupInvoker SetSetup(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSolverSetupInvoker.Name, _args).Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSolverSetupInvoker.Name, _args);
        }
    }
}
