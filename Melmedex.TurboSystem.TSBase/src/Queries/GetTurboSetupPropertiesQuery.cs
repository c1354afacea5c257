#pragma warning disable 1591
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;
namespace Melmedex.TurboSystem.TSBase.Queries
{
	using System.ComponentModel;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	[Query("GetTurboSetupProperties", Exposure = ExposureLevel.Undefined, Namespace = "Turbo")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "GetTurboSetupProperties")]
	public class GetTurboSetupPropertiesQuery : Melmedex.Core.Commands.IQuery
	{
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			using (context.ContainerReadLock(this.Container))
			{
				this.PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(this.Container, "TurboSetupProperties")));
			}
		}

		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>The output from the Get Turbo Setup Properties query that contains the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(queryCommand);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>Reference to the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, queryCommand).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>The output from the Get Turbo Setup Properties query that contains the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(progressMonitor, queryCommand);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>Reference to the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, queryCommand).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>The output from the Get Turbo Setup Properties query that contains the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(invokeConfiguration, queryCommand);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>Reference to the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, queryCommand).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>The output from the Get Turbo Setup Properties query that contains the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			CurrentContext.AsQueryContext.InvokeAsync(queryCommand);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>Reference to the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, queryCommand).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>The output from the Get Turbo Setup Properties query that contains the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, queryCommand);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>Reference to the requested Data Entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, queryCommand).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Creates a new instance of <see cref="GetTurboSetupPropertiesQuery"/>.
		/// </summary>
		/// <returns>A new instance of <see cref="GetTurboSetupPropertiesQuery"/></returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static GetTurboSetupPropertiesQuery Create()
		{
			return new GetTurboSetupPropertiesQuery();
		}

		/// <summary>
		/// Creates a new instance of <see cref="GetTurboSetupPropertiesQuery"/> and sets the required parameters of the query.
		/// </summary>
		/// <param name="Container">Reference to a TurboSystem container.</param>
		/// <returns>A new instance of <see cref="GetTurboSetupPropertiesQuery"/></returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static GetTurboSetupPropertiesQuery Create(DataContainerReference Container)
		{
			var queryCommand = new GetTurboSetupPropertiesQuery();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			return queryCommand;
		}

		/// <summary>
		/// Sets the value for <c>Container</c> parameter of the query and returns the current instance of <see cref="GetTurboSetupPropertiesQuery"/>".
		/// </summary>
		/// <param name="new_Container">Reference to a TurboSystem container.</param>
		/// <returns>The current instance of <see cref="GetTurboSetupPropertiesQuery"/></returns>
		public GetTurboSetupPropertiesQuery SetContainer(DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		/// <summary>
		/// Sets the value for <c>PropertiesEntity</c> parameter of the query and returns the current instance of <see cref="GetTurboSetupPropertiesQuery"/>".
		/// </summary>
		/// <param name="new_PropertiesEntity">Reference to the requested Data Entity</param>
		/// <returns>The current instance of <see cref="GetTurboSetupPropertiesQuery"/></returns>
		public GetTurboSetupPropertiesQuery SetPropertiesEntity(Output<DataReference> new_PropertiesEntity)
		{
			this.PropertiesEntity = new_PropertiesEntity;
			_arguments_.Add("PropertiesEntity");
			return this;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		public DataReference InvokeAndWait(IQueryContext context)
		{
			if (PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Executes the query using the specified context and supplied arguments.
		/// </summary>
		/// <param name="context">Context in which the query is to be executed</param>
		/// <returns>The output that contains the requested Data Entity.</returns>
		public Output<DataReference> InvokeAsync(IQueryContext context)
		{
			if (PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Output<DataReference>());
			}
		    context.InvokeAsync(this);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		public DataReference InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Executes the query using the specified context and supplied arguments.
		/// </summary>
		/// <param name="context">Context in which the query is to be executed</param>
		/// <returns>The output that contains the requested Data Entity.</returns>
		public Output<DataReference> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Output<DataReference>());
			}
		    context.InvokeAsync(progressMonitor, this);
			return PropertiesEntity;
		}

		/// <summary>
		/// List of all the arguments that were provided by the user.
		/// </summary>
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
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Returns the Data Entity which contains user settings and properties for the Turbo Setup container.\r\n </summary>";
			}
			if (paramName == "Container")
			{
				return "Reference to a TurboSystem container.";
			}
			if (paramName == "PropertiesEntity")
			{
				return "Reference to the requested Data Entity";
			}
			return null;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		[Melmedex.Core.Commands.Parameter]
		public DataContainerReference Container;
		[Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
		public Output<DataReference> PropertiesEntity;
	}

}
#pragma warning restore 1591
