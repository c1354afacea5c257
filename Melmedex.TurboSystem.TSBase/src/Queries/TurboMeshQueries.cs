using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.TurboSystem.VistaCommonTools;
using System.CodeDom.Compiler;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    /// <summary>
    ///  Returns the Data Entity which contains user settings and properties for the Turbo Mesh container.
    /// </summary>
    [QueryAttribute("GetTurboMeshProperties", Namespace = "Turbo", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "GetTurboMeshProperties")]
    public class GetTurboMeshPropertiesQuery : IQuery
    {
        /// <summary>
        /// Reference to a TurboSystem container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReference> DataEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                // Get the reference for the data entity (should have been created when the
                // container was initialized).  It will be of type TurboMeshProperties.
                foreach (DataReference rref in context.Project.GetDataReferencesByType(Container, "TurboMeshProperties"))
                {
                    DataEntity.Set(rref);
                    return;
                }
            }

            throw new ArgumentException(Message.Format("{0} does does not contain the required entity type.", Container.Name));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(progressMonitor, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshPropertiesQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static GetTurboMeshPropertiesQuery Create()
        {
            return new GetTurboMeshPropertiesQuery();
        }


	    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature.")]
	    public static GetTurboMeshPropertiesQuery Create(DataContainerReference Container)
	    {
		    var result = new GetTurboMeshPropertiesQuery();
		    result.SetContainer(Container);
		    Output<DataReference> DataEntity = new Output<DataReference>();
		    result.SetDataEntity(DataEntity);
		    return result;
	    }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bool", Justification="Required to accommodate command signature specification.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification="Required to accommodate command signature specification.")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public GetTurboMeshPropertiesQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public GetTurboMeshPropertiesQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }


	    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return @"<summary>
 Returns the Data Entity which contains user settings and properties for the Turbo Mesh container.
 </summary>";
            if (paramName == "Container") return "Reference to a TurboSystem container.";
            if (paramName == "DataEntity") return "A reference to the requested data entity.";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        private List<String> _arguments_
        {
	        get
	        {
		        if (_argumentsList_ == null) _argumentsList_ = new List<String>();
		        return _argumentsList_;
	        }
        }
    }

    /// <summary>
    ///  Deprecated.  Use GetTurboMeshProperties.
    /// </summary>
    [QueryAttribute("GetTurboMeshEntity", Namespace = "Turbo", Exposure = ExposureLevel.NotForUsers)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "GetTurboMeshEntity")]
    public class GetTurboMeshEntityQuery : IQuery
    {
        /// <summary>
        /// Reference to a TurboSystem container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReference> DataEntity;

        public void Execute(IQueryContext context)
        {
            DataEntity.Set(GetTurboMeshPropertiesQuery.InvokeAndWait(context, Container));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(progressMonitor, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            context.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetTurboMeshEntityQuery();
            query.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static GetTurboMeshEntityQuery Create()
        {
            return new GetTurboMeshEntityQuery();
        }


	    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature.")]
	    public static GetTurboMeshEntityQuery Create(DataContainerReference Container)
	    {
		    var result = new GetTurboMeshEntityQuery();
		    result.SetContainer(Container);
		    Output<DataReference> DataEntity = new Output<DataReference>();
		    result.SetDataEntity(DataEntity);
		    return result;
	    }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bool", Justification="Required to accommodate command signature specification.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification="Required to accommodate command signature specification.")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public GetTurboMeshEntityQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public GetTurboMeshEntityQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }


	    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
	    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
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
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return @"<summary>
 Deprecated.  Use GetTurboMeshProperties.
 This query is used to retrieve the Turbo Mesh data entity 
 for the specified container.
 </summary>";
            if (paramName == "Container") return "Reference to a TurboSystem container.";
            if (paramName == "DataEntity") return "A reference to the requested data entity.";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Required to match command signature")]
        private List<String> _arguments_
        {
	        get
	        {
		        if (_argumentsList_ == null) _argumentsList_ = new List<String>();
		        return _argumentsList_;
	        }
        }
    }
}
