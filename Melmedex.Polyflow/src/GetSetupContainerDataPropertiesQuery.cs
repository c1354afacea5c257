using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
	/// <summary>
	/// Query that returns the PolyflowMesh object (as a data reference) stored in the Polyflow Setup container
	/// </summary>
	[Melmedex.Core.Commands.Query("GetSetupContainerDataPropertiesQuery", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Transition)]
	public class GetSetupContainerDataPropertiesQuery : IQuery
	{
		/// <summary>
		/// Command argument giving the Polyflow Setup container
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Returns the data reference of the PolyflowMesh object stored in the Polyflow Setup container
		/// </summary>
		[Parameter]
		public Output<DataReference> PropertiesEntity;
		public void Execute(IQueryContext context)
		{
			IEnumerable<DataReference> dataRefs = null;
			using (context.ContainerReadLock(Container))
				dataRefs = context.Project.GetDataReferencesByType(Container, "PolyflowMesh");
			foreach (var dataRef in dataRefs)
			{
				this.PropertiesEntity.Set(dataRef);
				return;
			}

			this.PropertiesEntity.Set(null);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return context.InvokeAsync(query);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return context.InvokeAsync(progressMonitor, query);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return context.InvokeAsync(invokeConfiguration, query);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static CommandAsyncResult InvokeAsync(DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return CurrentContext.AsQueryContext.InvokeAsync(query);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static GetSetupContainerDataPropertiesQuery Create()
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			return query;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static GetSetupContainerDataPropertiesQuery Create(DataContainerReference Container, Output<DataReference> PropertiesEntity)
		{
			GetSetupContainerDataPropertiesQuery query = new GetSetupContainerDataPropertiesQuery();
			query.SetContainer(Container);
			query.SetPropertiesEntity(PropertiesEntity);
			return query;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public GetSetupContainerDataPropertiesQuery SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public GetSetupContainerDataPropertiesQuery SetPropertiesEntity(Output<DataReference> new_PropertiesEntity)
		{
			PropertiesEntity = new_PropertiesEntity;
			_arguments_.Add("PropertiesEntity");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(this);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public IEnumerable<string> _SpecifiedArguments_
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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0) return @"<summary>
 Query that returns the PolyflowMesh object (as a data reference) stored in the Polyflow Setup container
 </summary>";
			if (paramName == "Container") return @"Command argument giving the Polyflow Setup container";
			if (paramName == "PropertiesEntity") return @"Returns the data reference of the PolyflowMesh object stored in the Polyflow Setup container";
			return null;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _arguments_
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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _argumentsList_;
	}
}
