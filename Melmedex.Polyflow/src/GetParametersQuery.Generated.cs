namespace Melmedex.Polyflow
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.Commands;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Core.DataModel.ProjectSystem;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetParametersQuery
	{
		public static Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			context.InvokeAsync(query);
			return Parameters;
		}
		public static System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, query).Wait();
			return Parameters.Get();
		}
		public static Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			context.InvokeAsync(progressMonitor, query);
			return Parameters;
		}
		public static System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, query).Wait();
			return Parameters.Get();
		}
		public static Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			context.InvokeAsync(invokeConfiguration, query);
			return Parameters;
		}
		public static System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return Parameters.Get();
		}
		public static Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return Parameters;
		}
		public static System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
			return Parameters.Get();
		}
		public static Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return Parameters;
		}
		public static System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return Parameters.Get();
		}
		public static GetParametersQuery Create()
		{
			return new GetParametersQuery();
		}
		public static GetParametersQuery Create(DataContainerReference Container)
		{
			GetParametersQuery query = new GetParametersQuery();
			query.SetContainer(Container);
			Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> Parameters = new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>();
			query.SetParameters(Parameters);
			return query;
		}
		public GetParametersQuery SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		public GetParametersQuery SetParameters(Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> new_Parameters)
		{
			Parameters = new_Parameters;
			_arguments_.Add("Parameters");
			return this;
		}
		public System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context)
		{
			if (Parameters == null)
			{
				SetParameters(new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>());
			}
			context.InvokeAsync(this).Wait();
			return Parameters.Get();
		}
		public Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context)
		{
			if (Parameters == null)
			{
				SetParameters(new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>());
			}
			context.InvokeAsync(this);
			return Parameters;
		}
		public System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Parameters == null)
			{
				SetParameters(new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return Parameters.Get();
		}
		public Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Parameters == null)
			{
				SetParameters(new Output<System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>>());
			}
			context.InvokeAsync(progressMonitor, this);
			return Parameters;
		}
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
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n This Query returns a Dictionary listing of all the parameters\r\n currently defined in the given container. \r\n Key = Polyflow Parameter Id\r\n </summary>";
			}
			if (paramName == @"Container")
			{
				return @"Command argument giving the Polyflow Setup container";
			}
			if (paramName == @"Parameters")
			{
				return @"Returns the list of existing input parameters of a Polyflow Setup container";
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
					_argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
	}
}
