namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDesignPointsInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateDesignPoints";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<List<DataReference>> InvokeAsync(
            IProtectedContext context,
            System.Int32 NumberOfPoints,
            System.Boolean Exported,
            System.Boolean Retained)
        {
            var invoker = new CreateDesignPointsInvoker();
            
            invoker.SetNumberOfPoints(NumberOfPoints);
            invoker.SetExported(Exported);
            invoker.SetRetained(Retained);
            
            var CreatedEntities = new Output<List<DataReference>>();
            invoker.SetCreatedEntities(CreatedEntities);
            context.InvokeAsync(Name, invoker._args);
            return CreatedEntities;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public List<DataReference> InvokeAndWait(
            IProtectedContext context,
            System.Int32 NumberOfPoints,
            System.Boolean Exported,
            System.Boolean Retained)
        {
            var invoker = new CreateDesignPointsInvoker();
            
            invoker.SetNumberOfPoints(NumberOfPoints);
            invoker.SetExported(Exported);
            invoker.SetRetained(Retained);
            
            var CreatedEntities = new Output<List<DataReference>>();
            invoker.SetCreatedEntities(CreatedEntities);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedEntities.Get();
        }
        
        static public CreateDesignPointsInvoker Create()
        {
            return new CreateDesignPointsInvoker();
        }
        
        /// <summary>Create NumberOfPoints design points.
        /// </summary>
        public CreateDesignPointsInvoker SetNumberOfPoints(System.Int32 NumberOfPoints)
        {
            _args[@"NumberOfPoints"] = NumberOfPoints;
            return this;
        }
        
        /// <summary>Export the design points to permanent storage.
        /// </summary>
        public CreateDesignPointsInvoker SetExported(System.Boolean Exported)
        {
            _args[@"Exported"] = Exported;
            return this;
        }
        
        /// <summary>Retain exported points (do not delete able to undo).
        /// </summary>
        public CreateDesignPointsInvoker SetRetained(System.Boolean Retained)
        {
            _args[@"Retained"] = Retained;
            return this;
        }
        
        /// <summary>Created design points
        /// </summary>
        public CreateDesignPointsInvoker SetCreatedEntities(Output<List<DataReference>> CreatedEntities)
        {
            _args[@"CreatedEntities"] = CreatedEntities;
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
