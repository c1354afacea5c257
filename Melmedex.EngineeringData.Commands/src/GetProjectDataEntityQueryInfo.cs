namespace Melmedex.EngineeringData.Commands
{
    using global::Melmedex.Core.Commands;
    using global::Melmedex.Core.DataModel;
    using global::Melmedex.Core.DataModel.ProjectSystem;
    using global::Melmedex.Core.ProgressMonitoring;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities.Locking;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    /// <summary>
    /// Return the specific query used to access the given Project container entity.
    /// </summary>
    [Query("GetProjectDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Items Container", "GetDataEntityQueryInfo")]
    public class GetProjectDataEntityQueryInfo : IQuery
    {
        /// <summary>
        /// Container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The entity being searched for.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// The Query to use in the journal to find the data entity
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query;

        /// <summary>
        /// The query arguments to journal
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            CommandReference queryref = null;
            ArgumentDictionary queryArgs = new ArgumentDictionary();
            switch (this.Entity.Type)
            {
                case "Material":
                    GetMaterial(context, ref queryref, queryArgs);
                    break;
                case "MaterialProperty":
                    GetMaterialProperty(context, ref queryref, queryArgs);
                    break;
                case "MaterialPropertyData":
                    GetMaterialPropertyData(context, ref queryref, queryArgs);
                    break;
                case "MaterialVariable":
                    GetMaterialVariable(context, ref queryref, queryArgs);
                    break;
                default:
                    break;
            }

            this.Query.Set(queryref);
            this.QueryArguments.Set(queryArgs);
        }

        private void GetMaterial(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetMaterialQuery));
            IMaterial ownerMat = context.Project.TryBind<IMaterial>(this.Entity);

            args.Add("Container", this.Container);
            args.Add("Name", ownerMat.DisplayName);
        }

        private void GetMaterialProperty(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetMaterialPropertyQuery)); 
            IMaterialProperty matProp = context.Project.TryBind<IMaterialProperty>(this.Entity);
            
            // get the owning Material
            DataReference owningMatRef = null;
            using (LockHelper.ContainerReadLock(context, this.Entity.Container))
            {
                owningMatRef = Util.GetOwnerMaterial(context, this.Entity);
            }

            if (owningMatRef == null)
            {
                throw new System.Exception("Could not find the owner IMaterial for IMaterialProperty : " + this.Entity.Name);
            }

            args.Add("Material", owningMatRef);
            args.Add("Name", matProp.TypeName);
        }

        private void GetMaterialVariable(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetMaterialVariableQuery));
            IMaterialVariable matVariable = context.Project.TryBind<IMaterialVariable>(this.Entity);

            // get the owning IMaterialPropertyData
            DataReference owningPropDataRef = null;
            using (LockHelper.ContainerReadLock(context, this.Entity.Container))
            {
                uint id = uint.Parse(context.Project.GetProperty(this.Entity, "ID").ToString());
                owningPropDataRef = Util.GetOwnerPropertyData(context, this.Entity.Container, id); 
            }

            if (owningPropDataRef == null)
            {
                throw new System.Exception("Could not find the parent MaterialPropertyData for MaterialVariable: " + this.Entity.Name);
            }

            args.Add("MaterialPropertyData", owningPropDataRef);
            args.Add("Name", matVariable.TypeName);
        }

        private void GetMaterialPropertyData(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetMaterialPropertyDataQuery));
            IMaterialPropertyData matPropData = context.Project.TryBind<IMaterialPropertyData>(this.Entity);

            // get the owning IMaterialProperty
            DataReference owningPropRef = null;
            using (LockHelper.ContainerReadLock(context, this.Entity.Container))
            {
                uint id = uint.Parse(context.Project.GetProperty(this.Entity, "ID").ToString()); 
                owningPropRef = Util.GetOwnerProperty(context, this.Entity.Container, id); 
            }

            if (owningPropRef == null)
            {
                throw new System.Exception("Could not find the parent MaterialProperty for MaterialPropertyData : " + this.Entity.Name);
            }

            args.Add("MaterialProperty", owningPropRef);
            args.Add("Name", matPropData.TypeName);

            Dictionary<string, string> qualifiers = new Dictionary<string, string>();
            foreach (Melviren.TabularData.IQualifier qual in matPropData.QualifierColl)
            {
                qualifiers.Add(qual.Name, qual.Qualification);
            }

            args.Add("Qualifiers", qualifiers);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = Create(Container, Entity, Query, QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetProjectDataEntityQueryInfo Create()
        {
            return new GetProjectDataEntityQueryInfo();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetProjectDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetProjectDataEntityQueryInfo command = new GetProjectDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetProjectDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetProjectDataEntityQueryInfo SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetProjectDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            this.Query = new_Query;
            this._arguments_.Add("Query");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetProjectDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            this.QueryArguments = new_QueryArguments;
            this._arguments_.Add("QueryArguments");
            return this;
        }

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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Return the specific query used to access the given Project container entity.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Container";
            }
            if (paramName == "Entity")
            {
                return "The entity being searched for.";
            }
            if (paramName == "Query")
            {
                return "The Query to use in the journal to find the data entity";
            }
            if (paramName == "QueryArguments")
            {
                return "The query arguments to journal";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
