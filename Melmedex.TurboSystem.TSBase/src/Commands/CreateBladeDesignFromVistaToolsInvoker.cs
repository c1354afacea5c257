namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateBladeDesignFromVistaToolsInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateBladeDesignFromVistaTools";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<DataContainerReference> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateBladeDesignFromVistaToolsInvoker();
            
            invoker.SetContainer(Container);
            
            var bgContainer = new Output<DataContainerReference>();
            invoker.SetbgContainer(bgContainer);
            context.InvokeAsync(Name, invoker._args);
            return bgContainer;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public DataContainerReference InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateBladeDesignFromVistaToolsInvoker();
            
            invoker.SetContainer(Container);
            
            var bgContainer = new Output<DataContainerReference>();
            invoker.SetbgContainer(bgContainer);
            context.InvokeAsync(Name, invoker._args).Wait();
            return bgContainer.Get();
        }
        
        static public CreateBladeDesignFromVistaToolsInvoker Create()
        {
            return new CreateBladeDesignFromVistaToolsInvoker();
        }
        
        /// <summary>Container to which BladeDesign will be added.
        /// </summary>
        public CreateBladeDesignFromVistaToolsInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        
        /// <summary>Blade container that was created by this command.
        /// </summary>
        public CreateBladeDesignFromVistaToolsInvoker SetbgContainer(Output<DataContainerReference> bgContainer)
        {
            _args[@"bgContainer"] = bgContainer;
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
