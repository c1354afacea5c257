namespace Melmedex.Addins.Infrastructure.Solving.Queries {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverBackgroundTaskGetStatusInvoker {
        
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();
        
        public static string Name = "SolverBackgroundTaskGetStatus";
        
        public static global::Melmedex.Core.Commands.Output<bool> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey) {
            SolverBackgroundTaskGetStatusInvoker invoker = new SolverBackgroundTaskGetStatusInvoker();
            var result = new global::Melmedex.Core.Commands.Output<bool>();
            invoker._args["Task"] = Task;
            invoker._args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            invoker._args["IsComplete"] = result;
            context.InvokeAsync(SolverBackgroundTaskGetStatusInvoker.Name, invoker._args);
            return result;
        }
        
        public static bool InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey) {
            SolverBackgroundTaskGetStatusInvoker invoker = new SolverBackgroundTaskGetStatusInvoker();
            var result = new global::Melmedex.Core.Commands.Output<bool>();
            invoker._args["Task"] = Task;
            invoker._args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            invoker._args["IsComplete"] = result;
            context.InvokeAsync(SolverBackgroundTaskGetStatusInvoker.Name, invoker._args).Wait();
            return result.Get();
        }
        
        public static SolverBackgroundTaskGetStatusInvoker Create() {
            return new SolverBackgroundTaskGetStatusInvoker();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskGetStatusInvoker {
        
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();
        
        public static string Name = "SolverRsmTaskGetStatus";
        
        public static global::Melmedex.Core.Commands.Output<bool> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey) {
            SolverRsmTaskGetStatusInvoker invoker = new SolverRsmTaskGetStatusInvoker();
            var result = new global::Melmedex.Core.Commands.Output<bool>();
            invoker._args["Task"] = Task;
            invoker._args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            invoker._args["IsComplete"] = result;
            context.InvokeAsync(SolverRsmTaskGetStatusInvoker.Name, invoker._args);
            return result;
        }
        
        public static bool InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey) {
            SolverRsmTaskGetStatusInvoker invoker = new SolverRsmTaskGetStatusInvoker();
            var result = new global::Melmedex.Core.Commands.Output<bool>();
            invoker._args["Task"] = Task;
            invoker._args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            invoker._args["IsComplete"] = result;
            context.InvokeAsync(SolverRsmTaskGetStatusInvoker.Name, invoker._args).Wait();
            return result.Get();
        }
        
        public static SolverRsmTaskGetStatusInvoker Create() {
            return new SolverRsmTaskGetStatusInvoker();
        }
    }
}
