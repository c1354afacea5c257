using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.EngineeringData.Commands
{
	public partial class ActivateEDWorkspace: ICommand, ICommandBase
	{
		public void Execute(IFullContext context)
		{
			if (ActivateEDWorkspace.EditEngineeringData != null)
			{
				ActivateEDWorkspace.EditEngineeringData(
					Container,
					SubOperation,
					context
					);
			}
		}
		
        
		[ParameterAttribute()]
		public DataContainerReference Container;
		
		[ParameterAttribute(IsOptional = true)]
		public string SubOperation;
		
		        
        // Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
				IProtectedContext context,
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            return context.InvokeAsync(command);
        }

        // Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
				IProtectedContext context,
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            InvokeConfiguration options = new InvokeConfiguration();
            options.WillBeWaitedFor = true;
            context.InvokeAsync(options, command).Wait();
        }
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
				IProtectedContext context, 
				IProgressMonitor progressMonitor, 
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            return context.InvokeAsync(progressMonitor, command);
        }

        // Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
				IProtectedContext context, 
				IProgressMonitor progressMonitor, 
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            InvokeConfiguration options = new InvokeConfiguration();
            options.WillBeWaitedFor = true;
            options.ProgressMonitor = progressMonitor;
            context.InvokeAsync(options, command).Wait();
        }
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
				IProtectedContext context, 
				InvokeConfiguration invokeConfiguration, 
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        // Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
				IProtectedContext context,
				InvokeConfiguration invokeConfiguration, 
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
				DataContainerReference Container,
				string SubOperation
			)
		{
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
				DataContainerReference Container,
				string SubOperation
			)
		{
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
				InvokeConfiguration invokeConfiguration, 
				DataContainerReference Container,
				string SubOperation
			)
		{
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
				InvokeConfiguration invokeConfiguration, 
				DataContainerReference Container,
				string SubOperation
			)
		{
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
			command.SetSubOperation(SubOperation);
            invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

            
        // Generated code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateEDWorkspace Create()
        {
            return new ActivateEDWorkspace();
        }

        // Generated code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateEDWorkspace Create(
				DataContainerReference Container
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
            return command;
        }

        // Generated code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateEDWorkspace Create(
				DataContainerReference Container,
				string SubOperation
			)
        {
            ActivateEDWorkspace command = new ActivateEDWorkspace();
            command.SetContainer(Container);
            command.SetSubOperation(SubOperation);
            return command;
        }

        // Generated code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateEDWorkspace SetContainer(
				DataContainerReference new_Container
			)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        // Generated code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateEDWorkspace SetSubOperation(
				string new_SubOperation
			)
        {
            SubOperation = new_SubOperation;
            _arguments_.Add("SubOperation");
            return this;
        }
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		
		// Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        // Generated code        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "";
            }
            else if (paramName == "SubOperation")
            {
                return "The possible choices are:\r\n \"NewMaterial\" : Focuses the new material row in the outline view\r\n \"EditMaterial:MaterialTransferId\" : Focuses the row with the given material transfer id\r\n \"ImportMateral\" : Activates the sources view";
            }
            else
            {
                return null;
            }
        }
        
    	// Generated code
    	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_; // DO NOT MODIFY     
        
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		
        // Generated code
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
	        {
	            if (_argumentsList_ == null)
	            {
                    _argumentsList_ = new List<string>();
	            }
	            return _argumentsList_;
	        }
		}

	}

}
