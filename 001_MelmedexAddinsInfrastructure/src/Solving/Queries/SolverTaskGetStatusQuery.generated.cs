namespace Melmedex.Addins.Infrastructure.Solving.Queries {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverBackgroundTaskGetStatusInvoker {
        
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();
        
        public static string Name = "SolverBackgroundTaskGetStatus";
        
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverBackgroundTaskGetStatusInvoker invoker = new SolverBackgroundTaskGetStatusInvoker();
            return context.InvokeAsync(SolverBackgroundTaskGetStatusInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverBackgroundTaskGetStatusInvoker invoker = new SolverBackgroundTaskGetStatusInvoker();
            context.InvokeAsync(SolverBackgroundTaskGetStatusInvoker.Name, invoker._args).Wait();
        }
        
        public static SolverBackgroundTaskGetStatusInvoker Create() {
            return new SolverBackgroundTaskGetStatusInvoker();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskGetStatusInvoker {
        
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();
        
        public static string Name = "SolverRsmTaskGetStatus";
        
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverRsmTaskGetStatusInvoker invoker = new SolverRsmTaskGetStatusInvoker();
            return context.InvokeAsync(SolverRsmTaskGetStatusInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverRsmTaskGetStatusInvoker invoker = new SolverRsmTaskGetStatusInvoker();
            context.InvokeAsync(SolverRsmTaskGetStatusInvoker.Name, invoker._args).Wait();
        }
        
        public static SolverRsmTaskGetStatusInvoker Create() {
            return new SolverRsmTaskGetStatusInvoker();
        }
    }
}
