using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.Polyflow;    




namespace Melmedex.Polyflow
{
	[Query("GetDataEntityQueryInfo", Exposure = ExposureLevel.Hidden, Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : IQuery
    {

        [Parameter()]
        public DataContainerReference Container;

        [Parameter()]
        public DataReference Entity;

        [Parameter()]
        public Output<CommandReference> Query;

        [Parameter()]
        public Output<ArgumentDictionary> QueryArguments;

        public void Execute(IQueryContext context)
        {
            CommandReference command = null;
            ArgumentDictionary arguments = new ArgumentDictionary();
            switch (this.Entity.Type)
            {
                case "PolyflowMesh":
                    command = new CommandReference(typeof(GetPolyflowMeshQuery));
                    break;

                case "PolyflowSetup":
                    command = new CommandReference(typeof(GetPolyflowSetupQuery));
                    break;

                case "PolydataPreference":
                    command = new CommandReference(typeof(GetPolydataRcQuery));
                    break;

                case "PolyflowSolution":
                    command = new CommandReference(typeof(GetPolyflowSolutionQuery));
                    break;

                case "PolyflowPreference":
                    command = new CommandReference(typeof(GetPolyflowRcQuery));
                    break;

                case "PolyflowSolutionType":
                    command = new CommandReference(typeof(GetPolyflowPostQuery));
                    break;

                case "ExpertProperties":
                    command = new CommandReference(typeof(GetExpertPropertiesQuery));
                    break;

                case "ComponentSettingsForRsmDpUpdate":
                    command = new CommandReference(typeof(GetComponentSettingsForRsmDpUpdateQuery));
                    break;

                case "ExternalDataOutput":
                    command = new CommandReference(typeof(GetExternalDataOutputQuery));
                    break;

                case "ExternalDataSetup":
                    command = new CommandReference(typeof(GetExternalDataSetupQuery));
                    break;

                case "ComponentSolveSettingsForAddin":
                case "HiddenPollingComponentSolveSettings":
                    command = new CommandReference(typeof(GetSolutionSettingsQuery));
                    break;
            }
            arguments.Add("Container", this.Container);
            Query.Set(command);
            QueryArguments.Set(arguments);
        }



        #region Query Overloads


        
        

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(query);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, query);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, query);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }
        #endregion



        #region Factory Methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }




        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(
            DataContainerReference Container, 
            DataReference Entity, 
            Output<CommandReference> Query, 
            Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }

        #endregion
        
        

        #region Fluent API
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            this.Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            this.QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }
        #endregion
        
        
        
        #region Invoke Support
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        
        
        
        #region Command Argument Information Support
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_ = null;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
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
        #endregion
        
        #region Documentation Support
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return 
                    "<summary>\r\n For container setup (or solution) of a polyflow system, return the query information \r\n to get the provided entity.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Command argument giving the Polyflow Setup (or Solution) container";
            }
            if (paramName == "Entity")
            {
                return "The entity being searched for.";
            }
            if (paramName == "Query")
            {
                return "the query to use in the journal to find the data entity";
            }
            if (paramName == "QueryArguments")
            {
                return "the query arguments to journal";
            }
            return null;
        }
        #endregion
    }
}
