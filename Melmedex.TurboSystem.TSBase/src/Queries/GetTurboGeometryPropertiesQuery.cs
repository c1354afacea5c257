using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry", "GetTurboGeometryProperties")]
    [Query("GetTurboGeometryProperties", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, Namespace = "Turbo")]
    public class GetTurboGeometryPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetTurboGeometryPropertiesQuery()
        {
        }

        /// <summary>
        ///  Returns the Data Entity which contains user settings and properties for the Blade Design container.
        /// </summary>
        ///<param name="Container">
        /// Reference to a TurboSystem container.
        ///</param>
        ///<param name="DataEntity">
        /// A reference to the requested data entity.
        ///</param>
        public void Execute(IQueryContext context)
        {
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                foreach (DataReference dataRef in ((IExecutionContext)context).Project.GetDataReferencesByType(Container, "TurboGeometryProperties"))
                {
                    DataEntity.Set(dataRef);
                    return;
                }
            }

            throw new ArgumentException(Message.Format("{0} does does not contain the required entity type.", Container.Name));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            InvokeConfiguration config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            Output<DataReference> result = new Output<DataReference>();
            query.SetDataEntity(result);
            InvokeConfiguration config = invokeConfiguration.Clone();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTurboGeometryPropertiesQuery Create()
        {
            return new GetTurboGeometryPropertiesQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTurboGeometryPropertiesQuery Create(DataContainerReference Container)
        {
            GetTurboGeometryPropertiesQuery query = new GetTurboGeometryPropertiesQuery();
            query.SetContainer(Container);
            query.SetDataEntity(new Output<DataReference>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTurboGeometryPropertiesQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTurboGeometryPropertiesQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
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
            {
                return "<summary>\r\n Returns the Data Entity which contains user settings and properties for the Blade Design container.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Reference to a TurboSystem container.";
            }
            if (paramName == "DataEntity")
            {
                return "A reference to the requested data entity.";
            }
            return null;
        }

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
