using System.CodeDom.Compiler;
using System.Collections.Generic;
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [Command(Exposure = ExposureLevel.Internal, Namespace = "Addins.Infrastructure")]
    public class DownstreamAwareAcquireDataConnectionCommand : ICommand
    {
        [Parameter()]
        public DataReference Entity;

        [Parameter(IsOptional = true)]
        public string DataType;

        [Parameter(IsOptional = true)]
        public DataContainerReference DownstreamContainer;

        [Parameter(IsReturnValue = true)]
        public Output<System.Guid> ConnectionKey;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            context.InvokeAsync(command);
            return outputConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return outputConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            context.InvokeAsync(progressMonitor, command);
            return outputConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return outputConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            context.InvokeAsync(invokeConfiguration, command);
            return outputConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return outputConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
            return outputConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return outputConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return outputConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return outputConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownstreamAwareAcquireDataConnectionCommand Create()
        {
            return new DownstreamAwareAcquireDataConnectionCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownstreamAwareAcquireDataConnectionCommand Create(DataReference Entity)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownstreamAwareAcquireDataConnectionCommand Create(DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            DownstreamAwareAcquireDataConnectionCommand command = new DownstreamAwareAcquireDataConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetDownstreamContainer(DownstreamContainer);
            Output < System.Guid > outputConnectionKey = new Output<System.Guid>();
            command.SetConnectionKey(outputConnectionKey);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownstreamAwareAcquireDataConnectionCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownstreamAwareAcquireDataConnectionCommand SetDataType(string new_DataType)
        {
            DataType = new_DataType;
            _arguments_.Add("DataType");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownstreamAwareAcquireDataConnectionCommand SetDownstreamContainer(DataContainerReference new_DownstreamContainer)
        {
            DownstreamContainer = new_DownstreamContainer;
            _arguments_.Add("DownstreamContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownstreamAwareAcquireDataConnectionCommand SetConnectionKey(Output<System.Guid> new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(IProtectedContext context)
        {
            if (ConnectionKey == null)
            {
                SetConnectionKey(new Output<System.Guid>());
            }

            context.InvokeAsync(this).Wait();
            return ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Guid> InvokeAsync(IProtectedContext context)
        {
            if (ConnectionKey == null)
            {
                SetConnectionKey(new Output<System.Guid>());
            }

            context.InvokeAsync(this);
            return ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ConnectionKey == null)
            {
                SetConnectionKey(new Output<System.Guid>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ConnectionKey == null)
            {
                SetConnectionKey(new Output<System.Guid>());
            }

            context.InvokeAsync(progressMonitor, this);
            return ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }

            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Command implementation of AcquireDataConnection method: bridge to C# method of the same name.\r\n </summary>";
            }

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ is null)
                {
                    _argumentsList_ = new List<string>();
                }

                return _argumentsList_;
            }
        }

        public void Execute(IFullContext context)
        {
            var key = context.Project.Bind<DownstreamAwareDataTransferProvider>(Entity).AcquireDataConnection(DataType, DownstreamContainer);
            
            Output.SetIfNotNull(ConnectionKey, key);
        }
    }
}
