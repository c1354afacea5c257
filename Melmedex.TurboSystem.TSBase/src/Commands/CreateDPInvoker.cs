namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDPInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateDP";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<DataReference> InvokeAsync(
            IProtectedContext context,
            System.Boolean Exported,
            System.Boolean Retained)
        {
            var invoker = new CreateDPInvoker();
            
            invoker.SetExported(Exported);
            invoker.SetRetained(Retained);
            
            var CreatedEntity = new Output<DataReference>();
            invoker.SetCreatedEntity(CreatedEntity);
            context.InvokeAsync(Name, invoker._args);
            return CreatedEntity;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public DataReference InvokeAndWait(
            IProtectedContext context,
            System.Boolean Exported,
            System.Boolean Retained)
        {
            var invoker = new CreateDPInvoker();
            
            invoker.SetExported(Exported);
            invoker.SetRetained(Retained);
            
            var CreatedEntity = new Output<DataReference>();
            invoker.SetCreatedEntity(CreatedEntity);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedEntity.Get();
        }
        
        static public CreateDPInvoker Create()
        {
            return new CreateDPInvoker();
        }
        
        /// <summary>Export the design point to permanent storage.
        /// </summary>
        public CreateDPInvoker SetExported(System.Boolean Exported)
        {
            _args[@"Exported"] = Exported;
            return this;
        }
        
        /// <summary>Retain exported points (do not delete able to undo).
        /// </summary>
        public CreateDPInvoker SetRetained(System.Boolean Retained)
        {
            _args[@"Retained"] = Retained;
            return this;
        }
        
        /// <summary>Created design point
        /// </summary>
        public CreateDPInvoker SetCreatedEntity(Output<DataReference> CreatedEntity)
        {
            _args[@"CreatedEntity"] = CreatedEntity;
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
