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
    public class CreateInputParameterForPerformanceMapInvoker
    {
        /// <summary>
        /// Command name
        /// </summary>
        static public string Name = @"CreateInputParameterForPerformanceMap";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public Output<DataReference> InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            System.String Property,
            System.String Default,
            System.String DisplayText)
        {
            var invoker = new CreateInputParameterForPerformanceMapInvoker();
            
            invoker.SetContainer(Container);
            invoker.SetProperty(Property);
            invoker.SetDefault(Default);
            invoker.SetDisplayText(DisplayText);
            
            var InputParameter = new Output<DataReference>();
            invoker.SetInputParameter(InputParameter);
            context.InvokeAsync(Name, invoker._args);
            return InputParameter;
        }
        
        /// <summary>
        /// One-liner executer to the command
        /// </summary>
        static public DataReference InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            System.String Property,
            System.String Default,
            System.String DisplayText)
        {
            var invoker = new CreateInputParameterForPerformanceMapInvoker();
            
            invoker.SetContainer(Container);
            invoker.SetProperty(Property);
            invoker.SetDefault(Default);
            invoker.SetDisplayText(DisplayText);
            
            var InputParameter = new Output<DataReference>();
            invoker.SetInputParameter(InputParameter);
            context.InvokeAsync(Name, invoker._args).Wait();
            return InputParameter.Get();
        }
        
        static public CreateInputParameterForPerformanceMapInvoker Create()
        {
            return new CreateInputParameterForPerformanceMapInvoker();
        }
        
        /// <summary>Container to which the input parameter will be added.
        /// </summary>
        public CreateInputParameterForPerformanceMapInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        
        /// <summary>This input parameter is for defining this property.
        /// </summary>
        public CreateInputParameterForPerformanceMapInvoker SetProperty(System.String Property)
        {
            _args[@"Property"] = Property;
            return this;
        }
        
        /// <summary>Default value of this parameter.
        /// </summary>
        public CreateInputParameterForPerformanceMapInvoker SetDefault(System.String Default)
        {
            _args[@"Default"] = Default;
            return this;
        }
        
        /// <summary>Text to be displayed for on the columns.
        /// </summary>
        public CreateInputParameterForPerformanceMapInvoker SetDisplayText(System.String DisplayText)
        {
            _args[@"DisplayText"] = DisplayText;
            return this;
        }
        
        /// <summary>Created input parameter.
        /// </summary>
        public CreateInputParameterForPerformanceMapInvoker SetInputParameter(Output<DataReference> InputParameter)
        {
            _args[@"InputParameter"] = InputParameter;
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
