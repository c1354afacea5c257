namespace Melmedex.TurboSystem.TSBase.Commands
{
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.ParameterManager.Queries;
	using Melmedex.ParameterManager.Commands;
	using Melmedex.Utilities;
	
	/// <summary>
	/// <para>
	/// This command class creates a new input parameter from a Turbo Fluid Flow system for use with performance maps.
	/// </para>
	/// </summary>
	[CommandAttribute("CreateInputParameterForPerformanceMap", Exposure = ExposureLevel.Internal, Namespace="Turbo")]
	public class CreateInputParameterForPerformanceMapCommand : ICommand
	{
#region Parameters
		/// <summary>
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Property to create input parameter from.
		/// </summary>
		[Parameter]
		public string Property;
		/// <summary>
		/// Default value to assign to the input parameter
		/// </summary>
		[Parameter]
		public string Default;
		/// <summary>
		/// Text to display for the input parameter in the parameter manager
		/// </summary>
		[Parameter]
		public string DisplayText;
		/// <summary>
		/// Input parameter for the performance map
		/// </summary>
		[Parameter(IsReturnValue = true, Default = null)]
		public Output<DataReference> InputParameter;
#endregion
		
		/// <summary>
		/// Execute the <see cref="CreateInputParameterForPerformanceMapCommand"/> Command with the provided Context.
		/// </summary>
		/// <param name="context">
		/// The Context to execute this Command with. Must be a <see cref="IFullContext"/> .
		/// </param>
		public void Execute(IFullContext context)
		{
			DataReference sourceReference = null;
			using (context.ContainerReadLock(Container))
			{
				var categorys = new List<DataReference>(context.Project.GetDataReferencesByType(Container,
				                                                                                 "TurboSetupProperties"));
				categorys.AddRange(context.Project.GetDataReferencesByType(Container,
				                                                           "PerformanceMapProperties"));
				foreach (var reference in categorys)
				{
					sourceReference = reference;
					break;
				}
			}
			var parameters = GetAllParametersQuery.InvokeAndWait(context);
			DataReference inputParameterReference = null;
			using (context.ContainerReadLock(Container))
			{
				inputParameterReference = (DataReference) context.Project.GetProperty(sourceReference, Property);
			}
			if (inputParameterReference != null && !parameters.Contains(inputParameterReference))
			{
				inputParameterReference = null;				
			}
			if (inputParameterReference == null)
			{
				inputParameterReference = CreateParameterCommand.InvokeAndWait(context, null, null, null, false,
				                                                               Default, DisplayText);
				using (context.ContainerWriteLock(Container))
				{
					context.Project.SetProperty(sourceReference, Property, inputParameterReference);
				}
			}
			InputParameter.Set(inputParameterReference);
		}
			
		/// <summary>
		/// Invoke this Command asynchronously as a child of the current context.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
	    /// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			context.InvokeAsync(command);
			return output_return;
		}
		
		/// <summary>
		/// Invoke this Command as a child of the current context.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return output_return.Get();
		}
		
		/// <summary>
		/// Invoke this Command synchronously as a child of the current context-with explicit Progress Monitoring.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="progressMonitor">
		/// The IProgressMonitor to associate with this Command, for representing progress in the user-application.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			context.InvokeAsync(progressMonitor, command);
			return output_return;
		}
		
		/// <summary>
		/// Invoke this Command as a child of the current context-with explicit Progress Monitoring.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="progressMonitor">
		/// The IProgressMonitor to associate with this Command, for representing progress in the user-application.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return output_return.Get();
		}
		
		/// <summary>
		/// Invoke this Command asynchronously as a child of the current context with a custom Invoke Configuration.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="invokeConfiguration">
		/// The InvokeConfiguration specifying how this Command should be invoked.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			context.InvokeAsync(invokeConfiguration, command);
			return output_return;
		}
		
		/// <summary>
		/// Invoke this Command as a child of the current context with a custom Invoke Configuration.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="context">
		/// The context in which to invoke this Command.
		/// </param>
		/// <param name="invokeConfiguration">
		/// The InvokeConfiguration specifying how this Command should be invoked.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return output_return.Get();
		}
		
		/// <summary>
		/// Invoke this Command asynchronously as a child of the current context.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return output_return;
		}
		
		/// <summary>
		/// Invoke this Command as a child of the current context.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return output_return.Get();
		}
		
		/// <summary>
		/// Invoke this Command asynchronously as a child of the current context with a custom Invoke Configuration.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="invokeConfiguration">
		/// The InvokeConfiguration specifying how this Command should be invoked.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return output_return;
		}
		
		/// <summary>
		/// Invoke this Command as a child of the current context with a custom Invoke Configuration.
		/// Extension methods in the Core API may build on this method with complex APIs,
		/// but this is the method that works directly with CreateInputParameterForPerformanceMapCommands.
		/// </summary>
		/// <param name="invokeConfiguration">
		/// The InvokeConfiguration specifying how this Command should be invoked.
		/// </param>
		/// <param name="Container">
		/// Container representing either the Turbo Setup or Performance Map cell.
		/// </param>
		/// <param name="Property">
		/// Property to create input parameter from.
		/// </param>
		/// <param name="Default">
		/// Default value to assign to the input parameter
		/// </param>
		/// <param name="DisplayText">
		/// Text to display for the input parameter in the parameter manager
		/// </param>
		/// <returns>The Return Output encapsulated appropriately for this Command.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			Output<DataReference> output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return output_return.Get();
		}
		
		/// <summary>
		/// Construct a new CreateInputParameterForPerformanceMapCommand.
		/// Note that all parameters excluding optional will need to be set before this Command can be invoked.
		/// </summary>
		/// <returns>
		/// The newly constructed command.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CreateInputParameterForPerformanceMapCommand Create()
		{
			return new CreateInputParameterForPerformanceMapCommand();
		}
		
		/// <summary>
		/// Construct a new CreateInputParameterForPerformanceMapCommand.
		/// </summary>
		/// <returns>
		/// The newly constructed command.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CreateInputParameterForPerformanceMapCommand Create(DataContainerReference Container, string Property, string Default, string DisplayText)
		{
			var command = new CreateInputParameterForPerformanceMapCommand();
			command.SetContainer(Container);
			command.SetProperty(Property);
			command.SetDefault(Default);
			command.SetDisplayText(DisplayText);
			var output_return = new Output<DataReference>();
			command.SetInputParameter(output_return);
			return command;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateInputParameterForPerformanceMapCommand SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateInputParameterForPerformanceMapCommand SetProperty(string new_Property)
		{
			Property = new_Property;
			_arguments_.Add("Property");
			return this;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateInputParameterForPerformanceMapCommand SetDefault(string new_Default)
		{
			Default = new_Default;
			_arguments_.Add("Default");
			return this;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateInputParameterForPerformanceMapCommand SetDisplayText(string new_DisplayText)
		{
			DisplayText = new_DisplayText;
			_arguments_.Add("DisplayText");
			return this;
		}
		
		/// <remarks>
		///   <para>If Default value is null, need to call SetInputParameter() before invoking this command.</para>
		/// </remarks>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateInputParameterForPerformanceMapCommand SetInputParameter(Output<DataReference> new_InputParameter)
		{
			InputParameter = new_InputParameter;
			_arguments_.Add("InputParameter");
			return this;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (InputParameter == null)
			{
				SetInputParameter(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return InputParameter.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (InputParameter == null)
			{
				SetInputParameter(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return InputParameter;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (InputParameter == null)
			{
				SetInputParameter(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return InputParameter.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (InputParameter == null)
			{
				SetInputParameter(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return InputParameter;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_ = false;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _argumentsList_ = null;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n     <para>\r\n     This command class creates a new input parameter from a Turbo Fluid Flow system for use with performance maps.\r\n     </para>\r\n </summary>";
			}
			if (paramName == "Container")
			{
				return "Container representing either the Turbo Setup or Performance Map cell.";					
			}
			if (paramName == "Property")
			{
				return "Property to create input parameter from.";					
			}
			if (paramName == "Default")
			{
				return "Default value to assign to the input parameter";					
			}
			if (paramName == "DisplayText")
			{
				return "Text to display for the input parameter in the parameter manager";					
			}
			if (paramName == "InputParameter")
			{
				return "Input parameter for the performance map";					
			}
			return null;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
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
