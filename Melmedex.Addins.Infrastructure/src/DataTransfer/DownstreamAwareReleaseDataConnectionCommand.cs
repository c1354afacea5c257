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
	/// Command implementation of ReleaseDataConnection method: bridge to C# method of the same name.
	/// </summary>
	[Command(Exposure = ExposureLevel.Internal, Namespace = "Addins.Infrastructure")]
	public class DownstreamAwareReleaseDataConnectionCommand : ICommand, ICommandBase
	{
		[Parameter]
		public DataReference Entity;

		[Parameter]
		public Guid ConnectionKey;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public DownstreamAwareReleaseDataConnectionCommand()
		{
		}

		public void Execute(Melmedex.Core.Commands.IFullContext context)
		{
			DownstreamAwareDataTransferProvider provider = null;
			try { provider = context.Project.Bind<DownstreamAwareDataTransferProvider>(this.Entity); }
			catch (System.InvalidCastException) { /* Do nothing when the provider doesn't exist anymore. */ }

			if (provider is object)
				provider.ReleaseDataConnection(this.ConnectionKey);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			return context.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
		{
			var command = Create(Entity, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DownstreamAwareReleaseDataConnectionCommand Create()
		{
			return new DownstreamAwareReleaseDataConnectionCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DownstreamAwareReleaseDataConnectionCommand Create(DataReference Entity, Guid ConnectionKey)
		{
			var command = new DownstreamAwareReleaseDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DownstreamAwareReleaseDataConnectionCommand SetEntity(DataReference new_Entity)
		{
			this.Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DownstreamAwareReleaseDataConnectionCommand SetConnectionKey(Guid new_ConnectionKey)
		{
			this.ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync((ICommandBase)this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync((ICommandBase)this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
				return "<summary>\r\n Command implementation of ReleaseDataConnection method: bridge to C# method of the same name.\r\n </summary>";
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
