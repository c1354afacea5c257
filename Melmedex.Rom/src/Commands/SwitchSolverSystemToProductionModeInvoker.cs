using Melmedex.Core.Commands;
namespace Melmedex.Rom.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SwitchSolverSystemToProductionModeInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "SwitchSolverSystemToProductionMode";
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId)
        {
            SwitchSolverSystemToProductionModeInvoker invoker = new SwitchSolverSystemToProductionModeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync(SwitchSolverSystemToProductionModeInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId)
        {
            SwitchSolverSystemToProductionModeInvoker invoker = new SwitchSolverSystemToProductionModeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            context.InvokeAsync(SwitchSolverSystemToProductionModeInvoker.Name, invoker._args).Wait();
        }
        
        public static SwitchSolverSystemToProductionModeInvoker Create()
        {
            return new SwitchSolverSystemToProductionModeInvoker();
        }
        
        public SwitchSolverSystemToProductionModeInvoker SetSolverSystemId(string SolverSystemId)
        {
            this._args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(SwitchSolverSystemToProductionModeInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SwitchSolverSystemToProductionModeInvoker.Name, _args);
        }
    }
}
