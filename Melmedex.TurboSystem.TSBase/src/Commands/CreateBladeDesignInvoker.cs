namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateBladeDesignInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateBladeDesign";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            System.String Name,
            Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateBladeDesignInvoker();
            
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            
            return context.InvokeAsync(CreateBladeDesignInvoker.Name, invoker._args);
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public void InvokeAndWait(
            IProtectedContext context,
            System.String Name,
            Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateBladeDesignInvoker();
            
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            
            context.InvokeAsync(CreateBladeDesignInvoker.Name, invoker._args).Wait();
        }
        
        static public CreateBladeDesignInvoker Create()
        {
            return new CreateBladeDesignInvoker();
        }
        
        /// <summary>Name of the Blade container to be created.
        /// </summary>
        public CreateBladeDesignInvoker SetName(System.String Name)
        {
            _args[@"Name"] = Name;
            return this;
        }
        
        /// <summary>Reference to the newly created Blade container.
        /// </summary>
        public CreateBladeDesignInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args[@"CreatedContainer"] = CreatedContainer;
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
