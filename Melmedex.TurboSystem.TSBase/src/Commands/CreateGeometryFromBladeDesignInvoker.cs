namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateGeometryFromBladeDesignInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateGeometryFromBladeDesign";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateGeometryFromBladeDesignInvoker();
            
            invoker.SetContainer(Container);
            
            return context.InvokeAsync(Name, invoker._args);
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateGeometryFromBladeDesignInvoker();
            
            invoker.SetContainer(Container);
            
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        static public CreateGeometryFromBladeDesignInvoker Create()
        {
            return new CreateGeometryFromBladeDesignInvoker();
        }
        
        /// <summary>Container to which BladeGeometry will be added.
        /// </summary>
        public CreateGeometryFromBladeDesignInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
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
