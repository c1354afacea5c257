using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.DataModel;
namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
    /// AcquireResourcesConnection command used for data transfer operation of AcquireDataConnection command
    /// </summary>
	[Melmedex.Core.Commands.CommandAttribute("AcquireTransferConnection", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
	public class AcquireTransferConnection : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
	{
/// <summary>
        /// The DataTransferDataObject which invoked the command
        /// </summary>
		[Melmedex.Core.Commands.Parameter()]
		public Melmedex.Core.DataModel.DataReference Entity;

/// <summary>
        /// The GUID for the requested connection
        /// </summary>
		[Melmedex.Core.Commands.Parameter(IsReturnValue=true)]
		public Melmedex.Core.Commands.Output<System.Guid> ConnectionKey;

/// <summary>
        /// The type of data to return, this can be one of the following:
        ///     material
        /// </summary>
		[Melmedex.Core.Commands.Parameter()]
		public string DataType;

#region Command Specs
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		#endregion

		#region ICommand Members

		/// <summary>
		/// Execute().
		/// <br />Acquires a data transfer connection from the entity and returns its key.
		/// </summary>
		/// <param name="context">IFullContext - context.</param>
		public void Execute(IFullContext context)
		{
			Melmedex.EngineeringData.DataModel.EngDataTransferDataArgs args = new Melmedex.EngineeringData.DataModel.EngDataTransferDataArgs();
			args.DataType = DataType;
			
			Guid key = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<Melmedex.Addins.Infrastructure.Interfaces.ITransferData>(context, this.Entity).AcquireDataConnection(context, args);
			this.ConnectionKey.Set(key);
		}

		#endregion

		#region Command Invocation Methods
		/// <summary>InvokeAsync().
		/// <br />Asynchronous invocation (returns immediately after the command has been submitted for execution).
		/// <br />Displays progress if any of the context's progress messengers are write progress enabled.
		/// </summary>
		/// <returns>Output - handle to the return object.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			context.InvokeAsync(_command);
			return _;
		}

		/// <summary>InvokeAndWait().
		/// <br />Execute command as a child command, returning once execution has finished.
		/// <br />Displays progress if any of the context's progress messengers are write progress enabled.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			
			context.InvokeAsync(invokeConfiguration, _command).Wait();
			return _.Get();
		}

		/// <summary>InvokeAsync().
		/// <br />Asynchronous invocation (returns immediately after the command has been submitted for execution).
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
		Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			context.InvokeAsync(progressMonitor, _command);
			return _;
		}

		/// <summary>InvokeAndWait().
		/// <br />Execute command as a child command, returning once execution has finished.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			
			context.InvokeAsync(invokeConfiguration, _command).Wait();
			return _.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			context.InvokeAsync(invokeConfiguration, _command);
			return _;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			
			context.InvokeAsync(invokeConfiguration, _command).Wait();
			return _.Get();
		}

		/// <summary>InvokeAsync().
		/// <br />Asynchronous invocation (returns immediately after the command has been submitted for execution).
		/// <br />Uses the current context if command is invoked by a command.
		/// <br />Constructs a new default context if command is top-level.
		/// <br />Displays progress if any of the context's progress messengers are write progress enabled.
		/// </summary>
		/// <returns>Output - handle to the return object.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			CurrentContext.AsCommandContext.InvokeAsync(_command);
			return _;
		}

		/// <summary>InvokeAndWait().
		/// <br />Execute command as a child command, returning once execution has finished.
		/// <br />Uses the current context if command is invoked by a command.
		/// <br />Constructs a new default context if command is top-level.
		/// <br />Displays progress if any of the context's progress messengers are write progress enabled.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command).Wait();
			return _.Get();
		}

		/// <summary>InvokeAsync().
		/// <br />Asynchronous invocation (returns immediately after the command has been submitted for execution).
		/// <br />Uses the current context if command is invoked by a command.
		/// <br />Constructs a new default context if command is top-level.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command);
			return _;
		}

		/// <summary>InvokeAndWait().
		/// <br />Execute command as a child command, returning once execution has finished.
		/// <br />Uses the current context if command is invoked by a command.
		/// <br />Constructs a new default context if command is top-level.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
		Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection _command = new AcquireTransferConnection();
			
			_command.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();_command.SetConnectionKey(_);
			_command.SetDataType(DataType);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command).Wait();
			return _.Get();
		}
		#endregion
		#region Command Factory Method
		/// <summary>Create().
		/// <br />Create an instance of AcquireTransferConnection command.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireTransferConnection Create()
		{
			return new AcquireTransferConnection();
		}

		/// <summary>Create().
		/// <br />Create an instance of AcquireTransferConnection command.
		/// </summary>
		/// <param name="Entity">The DataTransferDataObject which invoked the command</param>
		/// <param name="DataType">The type of data to return, this can be one of the following:
		///     material</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireTransferConnection Create(Melmedex.Core.DataModel.DataReference Entity, string DataType)
		{
			AcquireTransferConnection ret_ = new AcquireTransferConnection();
			ret_.SetEntity(Entity);
			Output<System.Guid> _ = new Output<System.Guid>();ret_.SetConnectionKey(_);
			ret_.SetDataType(DataType);

			return ret_;
		}
		#endregion
		
		#region Set methods for each argument
		/// <param name="new_Entity">The DataTransferDataObject which invoked the command</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireTransferConnection SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		/// <param name="new_ConnectionKey">The GUID for the requested connection</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireTransferConnection SetConnectionKey(Melmedex.Core.Commands.Output<System.Guid> new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		/// <param name="new_DataType">The type of data to return, this can be one of the following:
		///     material</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireTransferConnection SetDataType(string new_DataType)
		{
			DataType = new_DataType;
			_arguments_.Add("DataType");
			return this;
		}

		#endregion
		
		#region Command Extensions

		/// <summary>InvokeAndWait().
		/// <br />Execute command synchronously.
		/// <br />Displays progress if any of the context's progress messengers are write progress enabled.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			if(ConnectionKey == null)
			{
				SetConnectionKey(new Output<System.Guid>());
			}
			context.InvokeAsync(this).Wait();
			return ConnectionKey.Get();
		}

		/// <summary>InvokeAsync().
		/// <br />Execute command asynchronously.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			if(ConnectionKey == null)
			{
				this.SetConnectionKey(new Output<System.Guid>());
			}
			context.InvokeAsync(this);
			return this.ConnectionKey;
		}

		/// <summary>InvokeAndWait().
		/// <br />Execute command synchronously.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			if(ConnectionKey == null)
			{
				this.SetConnectionKey(new Output<System.Guid>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return ConnectionKey.Get();
		}

		/// <summary>InvokeAsync().
		/// <br />Execute command asynchronously.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<System.Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			if(ConnectionKey == null)
			{
				this.SetConnectionKey(new Output<System.Guid>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.ConnectionKey;
		}
		#endregion
		#region ICommandBase Members
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if(paramName.Length == 0)
			{
				return "<summary>\r\n" +
" AcquireResourcesConnection command used for data transfer operation of AcquireDataConnection command\r\n" +
" </summary>";
			}
			if(paramName == "Entity")
			{
				return "The DataTransferDataObject which invoked the command";
			}
			if(paramName == "ConnectionKey")
			{
				return "The GUID for the requested connection";
			}
			if(paramName == "DataType")
			{
				return "The type of data to return, this can be one of the following:\r\n" +
"     material";
			}
			return null;
		}

		#endregion
		#region _arguments_ Accessor
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{ 
			get
			{
				if(_argumentsList_ == null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
		

		#endregion
	}
}
