namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreatePerformanceMapFromTurboSetupInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreatePerformanceMapFromTurboSetup";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<DataReference> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreatePerformanceMapFromTurboSetupInvoker();
            
            invoker.SetContainer(Container);
            
            var turboFlowRef = new Output<DataReference>();
            invoker.SetturboFlowRef(turboFlowRef);
            context.InvokeAsync(Name, invoker._args);
            return turboFlowRef;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public DataReference InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreatePerformanceMapFromTurboSetupInvoker();
            
            invoker.SetContainer(Container);
            
            var turboFlowRef = new Output<DataReference>();
            invoker.SetturboFlowRef(turboFlowRef);
            context.InvokeAsync(Name, invoker._args).Wait();
            return turboFlowRef.Get();
        }
        
        static public CreatePerformanceMapFromTurboSetupInvoker Create()
        {
            return new CreatePerformanceMapFromTurboSetupInvoker();
        }
        
        /// <summary>Container to which the existing flow will be added.
        /// </summary>
        public CreatePerformanceMapFromTurboSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        
        /// <summary>New TurboFlow object created.
        /// </summary>
        public CreatePerformanceMapFromTurboSetupInvoker SetturboFlowRef(Output<DataReference> turboFlowRef)
        {
            _args[@"turboFlowRef"] = turboFlowRef;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
