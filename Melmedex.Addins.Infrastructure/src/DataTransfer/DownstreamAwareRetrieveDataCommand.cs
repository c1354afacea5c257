using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
	/// <summary>
	/// Command implementation of RetrieveData method: bridge to C# method of the same name.
	/// </summary>
	[Command(Exposure = ExposureLevel.Internal, Namespace = "Addins.Infrastructure")]
	public class DownstreamAwareRetrieveDataCommand : ICommand, ICommandBase
	{
		[Parameter]
		public DataReference Entity;

		[Parameter]
		public Guid ConnectionKey;

		[Parameter(IsReturnValue = true)]
		public Output<DataReference> Data;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public DownstreamAwareRetrieveDataCommand()
		{
		}

		public void Execute(Melmedex.Core.Commands.IFullContext context)
		{
			var result = context.Project.Bind<DownstreamAwareDataTransferProvider>(this.Entity).RetrieveData(this.ConnectionKey);
			Output.SetIfNotNull(this.Data, result);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			context.InvokeAsync((ICommandBase)command);
			return command.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
			return command.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			context.InvokeAsync(progressMonitor, (ICommandBase)command);
			return command.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
			return command.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
			return command.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
			return command.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
			return command.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
			return command.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
			return command.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
			return command.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DownstreamAwareRetrieveDataCommand Create()
		{
			return new DownstreamAwareRetrieveDataCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DownstreamAwareRetrieveDataCommand Create(DataReference Entity, Guid ConnectionKey)
		{
			var command = new DownstreamAwareRetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			command.SetData(new Output<DataReference>());
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DownstreamAwareRetrieveDataCommand SetEntity(DataReference new_Entity)
		{
			this.Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DownstreamAwareRetrieveDataCommand SetConnectionKey(Guid new_ConnectionKey)
		{
			this.ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DownstreamAwareRetrieveDataCommand SetData(Output<DataReference> new_Data)
		{
			this.Data = new_Data;
			_arguments_.Add("Data");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			EnsureDataOutput();
			context.InvokeAsync((ICommandBase)this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			EnsureDataOutput();
			context.InvokeAsync((ICommandBase)this);
			return this.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			EnsureDataOutput();
			context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			EnsureDataOutput();
			context.InvokeAsync(progressMonitor, (ICommandBase)this);
			return this.Data;
		}

		private void EnsureDataOutput()
		{
			if ((object)this.Data == null)
				SetData(new Output<DataReference>());
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n Command implementation of RetrieveData method: bridge to C# method of the same name.\r\n </summary>";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}
}
