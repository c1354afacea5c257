namespace Melmedex.Addins.Infrastructure.Solving.Queries {
    
    
    [global::Melmedex.Core.Commands.QueryAttribute(Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace="Infrastructure")]
    public partial class SolverRsmTaskGetStatusQuery : SolverTaskGetStatusQuery {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            return context.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync() {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            return global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait() {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            return global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration) {
            SolverRsmTaskGetStatusQuery cmd = new SolverRsmTaskGetStatusQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolverRsmTaskGetStatusQuery Create() {
            return new SolverRsmTaskGetStatusQuery();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if ((paramName.Length == 0)) {
                return @"<summary>
 Gets the status of a background task
 </summary>";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if ((_argumentsList_ == null)) {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
