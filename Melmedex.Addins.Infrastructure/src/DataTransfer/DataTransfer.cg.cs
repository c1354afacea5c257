using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.Rsm.Client;
using System;
using System.Collections.Generic;
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ContainerInputConnectionsEntityReader
    {
        public const string TypeString = "ContainerInputConnections";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ContainerInputConnectionsEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type ContainerInputConnections, got " + entityReference.DataIdentifier, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public object Connections
        {
            get { return _project.GetProperty(_entity, "Connections"); }
        }

        public static object GetConnections(DataReference entity, IReadDataModel project)
        { return new ContainerInputConnectionsEntityReader(entity, project).Connections; }

        public static void SetConnections(DataReference entity, object Connections, Project project)
        { new ContainerInputConnectionsEntityWriter(entity, project).Connections = Connections; }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ContainerInputConnectionsEntityWriter : ContainerInputConnectionsEntityReader
    {
        readonly Project _project;

        public ContainerInputConnectionsEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object Connections
        {
            get { return base.Connections; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "Connections", value } }); }
        }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferProviderEntityReader
    {
        public const string TypeString = "DataTransferProvider";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public DataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DataTransferProvider, got " + entityReference.DataIdentifier, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public object DataConnections
        {
            get { return _project.GetProperty(_entity, "DataConnections"); }
        }

        public DataReference TransferDataObject
        {
            get { return (DataReference)_project.GetProperty(_entity, "TransferDataObject"); }
        }

        public static object GetDataConnections(DataReference entity, IReadDataModel project)
        { return new DataTransferProviderEntityReader(entity, project).DataConnections; }

        public static void SetDataConnections(DataReference entity, object DataConnections, Project project)
        { new DataTransferProviderEntityWriter(entity, project).DataConnections = DataConnections; }

        public static DataReference GetTransferDataObject(DataReference entity, IReadDataModel project)
        { return new DataTransferProviderEntityReader(entity, project).TransferDataObject; }

        public static void SetTransferDataObject(DataReference entity, DataReference TransferDataObject, Project project)
        { new DataTransferProviderEntityWriter(entity, project).TransferDataObject = TransferDataObject; }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferProviderEntityWriter : DataTransferProviderEntityReader
    {
        readonly Project _project;

        public DataTransferProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object DataConnections
        {
            get { return base.DataConnections; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "DataConnections", value } }); }
        }

        public new DataReference TransferDataObject
        {
            get { return base.TransferDataObject; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferDataObject", value } }); }
        }
    }

    // ModelCommandInvoker
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareAcquireDataConnectionInvoker
    {
        public static string Name = "DownstreamAwareAcquireDataConnection";

        public static Output<System.Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            var invoker = new DownstreamAwareAcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            invoker.SetDownstreamContainer(DownstreamContainer);
            var ConnectionKey = new Output<System.Guid>();
            invoker.SetConnectionKey(ConnectionKey);

            context.InvokeAsync(Name, invoker._args);
            return ConnectionKey;
        }

        public static System.Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType, DataContainerReference DownstreamContainer)
        {
            var invoker = new DownstreamAwareAcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            invoker.SetDownstreamContainer(DownstreamContainer);
            var ConnectionKey = new Output<System.Guid>();
            invoker.SetConnectionKey(ConnectionKey);

            context.InvokeAsync(Name, invoker._args).Wait();
            return ConnectionKey.Get();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static DownstreamAwareAcquireDataConnectionInvoker Create()
        {
            return new DownstreamAwareAcquireDataConnectionInvoker();
        }

        public DownstreamAwareAcquireDataConnectionInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public DownstreamAwareAcquireDataConnectionInvoker SetDataType(string DataType)
        {
            ((Dictionary<string, object>)_args)["DataType"] = DataType;
            return this;
        }

        public DownstreamAwareAcquireDataConnectionInvoker SetDownstreamContainer(DataContainerReference DownstreamContainer)
        {
            ((Dictionary<string, object>)_args)["DownstreamContainer"] = DownstreamContainer;
            return this;
        }

        public DownstreamAwareAcquireDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            ((Dictionary<string, object>)_args)["ConnectionKey"] = ConnectionKey;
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

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareDataTransferObjectEntityReader
    {
        public const string TypeString = "DownstreamAwareDataTransferObject";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public DownstreamAwareDataTransferObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DownstreamAwareDataTransferObject, got " + entityReference.DataIdentifier, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public DataReference TransferObject
        {
            get { return (DataReference)_project.GetProperty(_entity, "TransferObject"); }
        }

        public DataContainerReference DownstreamContainer
        {
            get { return (DataContainerReference)_project.GetProperty(_entity, "DownstreamContainer"); }
        }

        public static DataReference GetTransferObject(DataReference entity, IReadDataModel project)
        { return new DownstreamAwareDataTransferObjectEntityReader(entity, project).TransferObject; }

        public static void SetTransferObject(DataReference entity, DataReference TransferObject, Project project)
        { new DownstreamAwareDataTransferObjectEntityWriter(entity, project).TransferObject = TransferObject; }

        public static DataContainerReference GetDownstreamContainer(DataReference entity, IReadDataModel project)
        { return new DownstreamAwareDataTransferObjectEntityReader(entity, project).DownstreamContainer; }

        public static void SetDownstreamContainer(DataReference entity, DataContainerReference DownstreamContainer, Project project)
        { new DownstreamAwareDataTransferObjectEntityWriter(entity, project).DownstreamContainer = DownstreamContainer; }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareDataTransferObjectEntityWriter : DownstreamAwareDataTransferObjectEntityReader
    {
        readonly Project _project;

        public DownstreamAwareDataTransferObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference TransferObject
        {
            get { return base.TransferObject; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferObject", value } }); }
        }

        public new DataContainerReference DownstreamContainer
        {
            get { return base.DownstreamContainer; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "DownstreamContainer", value } }); }
        }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareDataTransferProviderEntityReader
    {
        public const string TypeString = "DownstreamAwareDataTransferProvider";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public DownstreamAwareDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DownstreamAwareDataTransferProvider, got " + entityReference.DataIdentifier, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public object DataConnections
        {
            get { return _project.GetProperty(_entity, "DataConnections"); }
        }

        public static object GetDataConnections(DataReference entity, IReadDataModel project)
        { return new DownstreamAwareDataTransferProviderEntityReader(entity, project).DataConnections; }

        public static void SetDataConnections(DataReference entity, object DataConnections, Project project)
        { new DownstreamAwareDataTransferProviderEntityWriter(entity, project).DataConnections = DataConnections; }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareDataTransferProviderEntityWriter : DownstreamAwareDataTransferProviderEntityReader
    {
        readonly Project _project;

        public DownstreamAwareDataTransferProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object DataConnections
        {
            get { return base.DataConnections; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "DataConnections", value } }); }
        }
    }

    // ModelCommandInvoker
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareReleaseDataConnectionInvoker
    {
        public static string Name = "DownstreamAwareReleaseDataConnection";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new DownstreamAwareReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new DownstreamAwareReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);

            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static DownstreamAwareReleaseDataConnectionInvoker Create()
        {
            return new DownstreamAwareReleaseDataConnectionInvoker();
        }

        public DownstreamAwareReleaseDataConnectionInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public DownstreamAwareReleaseDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            ((Dictionary<string, object>)_args)["ConnectionKey"] = ConnectionKey;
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

    // ModelCommandInvoker
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DownstreamAwareRetrieveDataInvoker
    {
        public static string Name = "DownstreamAwareRetrieveData";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new DownstreamAwareRetrieveDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            var Data = new Output<DataReference>();
            invoker.SetData(Data);

            context.InvokeAsync(Name, invoker._args);
            return Data;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new DownstreamAwareRetrieveDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            var Data = new Output<DataReference>();
            invoker.SetData(Data);

            context.InvokeAsync(Name, invoker._args).Wait();
            return Data.Get();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static DownstreamAwareRetrieveDataInvoker Create()
        {
            return new DownstreamAwareRetrieveDataInvoker();
        }

        public DownstreamAwareRetrieveDataInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public DownstreamAwareRetrieveDataInvoker SetConnectionKey(object ConnectionKey)
        {
            ((Dictionary<string, object>)_args)["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public DownstreamAwareRetrieveDataInvoker SetData(Output<DataReference> Data)
        {
            ((Dictionary<string, object>)_args)["Data"] = Data;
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

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OutputsGeneratedManagerEntityReader
    {
        public const string TypeString = "OutputsGeneratedManager";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public OutputsGeneratedManagerEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type OutputsGeneratedManager, got " + entityReference.DataIdentifier, "entityReference");
            _entity = entityReference;
            _project = project;
        }

        public object outputGeneratedTimes
        {
            get { return _project.GetProperty(_entity, "outputGeneratedTimes"); }
        }

        public static object GetoutputGeneratedTimes(DataReference entity, IReadDataModel project)
        { return new OutputsGeneratedManagerEntityReader(entity, project).outputGeneratedTimes; }

        public static void SetoutputGeneratedTimes(DataReference entity, object outputGeneratedTimes, Project project)
        { new OutputsGeneratedManagerEntityWriter(entity, project).outputGeneratedTimes = outputGeneratedTimes; }
    }

    // Data Entity Accessor
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OutputsGeneratedManagerEntityWriter : OutputsGeneratedManagerEntityReader
    {
        readonly Project _project;

        public OutputsGeneratedManagerEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new object outputGeneratedTimes
        {
            get { return base.outputGeneratedTimes; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "outputGeneratedTimes", value } }); }
        }
    }

    // ModelCommandInvoker
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseDataConnectionInvoker
    {
        public static string Name = "ReleaseDataConnection";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new ReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new ReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);

            context.InvokeAsync(Name, invoker._args).Wait();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static ReleaseDataConnectionInvoker Create()
        {
            return new ReleaseDataConnectionInvoker();
        }

        public ReleaseDataConnectionInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public ReleaseDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            ((Dictionary<string, object>)_args)["ConnectionKey"] = ConnectionKey;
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

    // ModelCommandInvoker
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveDataInvoker
    {
        public static string Name = "RetrieveData";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new RetrieveDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            var Data = new Output<DataReference>();
            invoker.SetData(Data);

            context.InvokeAsync(Name, invoker._args);
            return Data;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new RetrieveDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            var Data = new Output<DataReference>();
            invoker.SetData(Data);

            context.InvokeAsync(Name, invoker._args).Wait();
            return Data.Get();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static RetrieveDataInvoker Create()
        {
            return new RetrieveDataInvoker();
        }

        public RetrieveDataInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public RetrieveDataInvoker SetConnectionKey(object ConnectionKey)
        {
            ((Dictionary<string, object>)_args)["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public RetrieveDataInvoker SetData(Output<DataReference> Data)
        {
            ((Dictionary<string, object>)_args)["Data"] = Data;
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
