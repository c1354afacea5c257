namespace Melmedex.TurboSystem.TSBase.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    /// <summary>
    /// Invoker class that helps running the associated command
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateGeometryFromvistaToolsInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateGeometryFromvistaTools";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<DataContainerReference> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateGeometryFromvistaToolsInvoker();
            
            invoker.SetContainer(Container);
            
            var geomContainer = new Output<DataContainerReference>();
            invoker.SetgeomContainer(geomContainer);
            context.InvokeAsync(Name, invoker._args);
            return geomContainer;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public DataContainerReference InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var invoker = new CreateGeometryFromvistaToolsInvoker();
            
            invoker.SetContainer(Container);
            
            var geomContainer = new Output<DataContainerReference>();
            invoker.SetgeomContainer(geomContainer);
            context.InvokeAsync(Name, invoker._args).Wait();
            return geomContainer.Get();
        }
        
        static public CreateGeometryFromvistaToolsInvoker Create()
        {
            return new CreateGeometryFromvistaToolsInvoker();
        }
        
        /// <summary>Container to which BladeGeometry will be added.
        /// </summary>
        public CreateGeometryFromvistaToolsInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        
        /// <summary>Geometry container that was created by this command
        /// </summary>
        public CreateGeometryFromvistaToolsInvoker SetgeomContainer(Output<DataContainerReference> geomContainer)
        {
            _args[@"geomContainer"] = geomContainer;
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
