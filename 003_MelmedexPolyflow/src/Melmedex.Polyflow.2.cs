using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Reflection;
using Melmedex.Core.Serialization;

namespace Melmedex.Polyflow
{
    ///Invoker For the command "GetPolyflowSolution"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetPolyflowSolutionInvoker
    {
        public static string Name = "GetPolyflowSolution";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetPolyflowSolution"
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();
            invokerInstance.SetContainer(Container);

            Output<DataReference> _Entity = new Output<DataReference>();
            invokerInstance.SetEntity(_Entity);

            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, invokerInstance._args);

            return _Entity;
        }

        ///Invokes the command and wait for the result for "GetPolyflowSolution"
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();
            invokerInstance.SetContainer(Container);

            Output<DataReference> _Entity = new Output<DataReference>();
            invokerInstance.SetEntity(_Entity);

            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, invokerInstance._args).Wait();

            return _Entity.Get();
        }

        /// <summary>
        /// Create a instance of GetPolyflowSolutionInvoker
        /// </summary>
        public static GetPolyflowSolutionInvoker Create()
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetPolyflowSolution"
        public GetPolyflowSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReference to the command "GetPolyflowSolution"
        public GetPolyflowSolutionInvoker SetEntity(Output<DataReference> Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetPolyflowSolution
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetPolyflowSolution
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetPolyflowSolutionInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSetupContainerDataPropertiesQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupContainerDataPropertiesQueryInvoker
    {
        public static string Name = "GetSetupContainerDataPropertiesQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSetupContainerDataPropertiesQuery"
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, invokerInstance._args);
        }

        ///Invokes the command and wait for the result for "GetSetupContainerDataPropertiesQuery"
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntity(PropertiesEntity);

            context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, invokerInstance._args).Wait();
        }

        /// <summary>
        /// Create a instance of GetSetupContainerDataPropertiesQueryInvoker
        /// </summary>
        public static GetSetupContainerDataPropertiesQueryInvoker Create()
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSetupContainerDataPropertiesQuery"
        public GetSetupContainerDataPropertiesQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReference to the command "GetSetupContainerDataPropertiesQuery"
        public GetSetupContainerDataPropertiesQueryInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSetupContainerDataPropertiesQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSetupContainerDataPropertiesQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSetupStatus"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupStatusInvoker
    {
        public static string Name = "GetSetupStatus";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSetupStatus"
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSetupStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSetupStatusInvoker.Name, invokerInstance._args);

            return _State;
        }

        ///Invokes the command and wait for the result for "GetSetupStatus"
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSetupStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSetupStatusInvoker.Name, invokerInstance._args).Wait();

            return _State.Get();
        }

        /// <summary>
        /// Create a instance of GetSetupStatusInvoker
        /// </summary>
        public static GetSetupStatusInvoker Create()
        {
            var invokerInstance = new GetSetupStatusInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSetupStatus"
        public GetSetupStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type object to the command "GetSetupStatus"
        public GetSetupStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSetupStatus
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSetupStatusInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSetupStatus
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSetupStatusInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSolutionContainerDataPropertiesQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionContainerDataPropertiesQueryInvoker
    {
        public static string Name = "GetSolutionContainerDataPropertiesQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSolutionContainerDataPropertiesQuery"
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntities(PropertiesEntities);

            return context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, invokerInstance._args);
        }

        ///Invokes the command and wait for the result for "GetSolutionContainerDataPropertiesQuery"
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntities(PropertiesEntities);

            context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, invokerInstance._args).Wait();
        }

        /// <summary>
        /// Create a instance of GetSolutionContainerDataPropertiesQueryInvoker
        /// </summary>
        public static GetSolutionContainerDataPropertiesQueryInvoker Create()
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSolutionContainerDataPropertiesQuery"
        public GetSolutionContainerDataPropertiesQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReferenceSet to the command "GetSolutionContainerDataPropertiesQuery"
        public GetSolutionContainerDataPropertiesQueryInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSolutionContainerDataPropertiesQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSolutionContainerDataPropertiesQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSolutionStatus"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionStatusInvoker
    {
        public static string Name = "GetSolutionStatus";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSolutionStatus"
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSolutionStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSolutionStatusInvoker.Name, invokerInstance._args);

            return _State;
        }

        ///Invokes the command and wait for the result for "GetSolutionStatus"
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSolutionStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSolutionStatusInvoker.Name, invokerInstance._args).Wait();

            return _State.Get();
        }

        /// <summary>
        /// Create a instance of GetSolutionStatusInvoker
        /// </summary>
        public static GetSolutionStatusInvoker Create()
        {
            var invokerInstance = new GetSolutionStatusInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSolutionStatus"
        public GetSolutionStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type object to the command "GetSolutionStatus"
        public GetSolutionStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSolutionStatus
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSolutionStatusInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSolutionStatus
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSolutionStatusInvoker.Name, _args);
        }

    }

    ///Invoker For the command "WillBeUpdatedViaRsmQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WillBeUpdatedViaRsmQueryInvoker
    {
        public static string Name = "WillBeUpdatedViaRsmQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "WillBeUpdatedViaRsmQuery"
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetRsmQueue(RsmQueue);

            Output<bool> _WillBeUpdatedViaRsm = new Output<bool>();
            invokerInstance.SetWillBeUpdatedViaRsm(_WillBeUpdatedViaRsm);

            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, invokerInstance._args);

            return _WillBeUpdatedViaRsm;
        }

        ///Invokes the command and wait for the result for "WillBeUpdatedViaRsmQuery"
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetRsmQueue(RsmQueue);

            Output<bool> _WillBeUpdatedViaRsm = new Output<bool>();
            invokerInstance.SetWillBeUpdatedViaRsm(_WillBeUpdatedViaRsm);

            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, invokerInstance._args).Wait();

            return _WillBeUpdatedViaRsm.Get();
        }

        /// <summary>
        /// Create a instance of WillBeUpdatedViaRsmQueryInvoker
        /// </summary>
        public static WillBeUpdatedViaRsmQueryInvoker Create()
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type System.String to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetRsmQueue(Output<string> RsmQueue)
        {
            _args["RsmQueue"] = RsmQueue;
            return this;
        }

        ///Set the output of type System.Boolean to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetWillBeUpdatedViaRsm(Output<bool> WillBeUpdatedViaRsm)
        {
            _args["WillBeUpdatedViaRsm"] = WillBeUpdatedViaRsm;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command WillBeUpdatedViaRsmQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command WillBeUpdatedViaRsmQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, _args);
        }

    }

}
