namespace Melmedex.Polyflow
{
	using System.Collections.Generic;
	using System.Collections;
	using System.ComponentModel;

	using Melmedex.Core.Commands;
	using Melmedex.Core.Units;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;


	/// <summary>
	///  Query that returns the ExternalDataOutput object (as a data reference) stored in the Polyflow Solution container
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "GetExternalDataOutput")]
	[Query("GetExternalDataOutput", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Automation)]
	public class GetExternalDataOutputQuery : IQuery
	{
		/// <summary>
		/// The owning container (a Polyflow Solution container)
		/// </summary>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Returns the ExternalDataOutput object (as a data reference) stored in the Polyflow Solution container
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<DataReference> Entity;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IQueryContext context)
		{
			Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput temp = (Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput) Utilities.GetExternalDataOutputObject(this.Container, context);
			if (temp != null)
			{
				Entity.Set(temp.GetDataReference());
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			context.InvokeAsync(instance);
			return result;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, instance).Wait();
			return result.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			context.InvokeAsync(progressMonitor, instance);
			return result;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, instance).Wait();
			return result.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			context.InvokeAsync(invokeConfiguration, instance);
			return result;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, instance).Wait();
			return result.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			CurrentContext.AsQueryContext.InvokeAsync(instance);
			return result;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
			return result.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
			return result;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
            instance.SetContainer(Container);
			Output<DataReference> result = new Output<DataReference>();
			instance.SetEntity(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
			return result.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetExternalDataOutputQuery Create()
		{
			return new GetExternalDataOutputQuery();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetExternalDataOutputQuery Create(DataContainerReference Container)
		{
			GetExternalDataOutputQuery instance = new GetExternalDataOutputQuery();
			instance.SetContainer(Container);
			instance.SetEntity(new Output<DataReference>());
			return instance;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetExternalDataOutputQuery SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetExternalDataOutputQuery SetEntity(Output<DataReference> new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IQueryContext context)
		{
			if (Entity == null)
			{
				this.SetEntity(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return this.Entity.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IQueryContext context)
		{
			if (Entity == null)
			{
				this.SetEntity(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return this.Entity;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Entity == null)
			{
				this.SetEntity(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.Entity.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Entity == null)
			{
				this.SetEntity(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.Entity;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName == "")
			{
				return @"<summary>
 Query that returns the ExternalDataOutput object (as a data reference) stored in the Polyflow Solution container
 </summary>";
			}
			if (paramName == "Container")
			{
				return @"The owning container (a Polyflow Solution container)";
			}
			if (paramName == "Entity")
			{
				return @"Returns the ExternalDataOutput object (as a data reference) stored in the Polyflow Solution container";
			}
			return null;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
