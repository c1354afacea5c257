using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReadPerformanceMapResultsInvoker
    {
		/// <summary>
		/// Invokes ReadPerformanceMapResults.
		/// </summary>
		public static Output<List<DataReference>> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new ReadPerformanceMapResultsInvoker();
			queryInvoker.SetContainer(Container);
			var queryOutput = new Output<List<DataReference>>();
			queryInvoker.SetTFFsystems(queryOutput);
			context.InvokeAsync(Name, queryInvoker._args);
			return queryOutput; 
		}
		/// <summary>
		/// Invokes ReadPerformanceMapResults, and waits for its completion.
		/// </summary>
		public static List<DataReference> InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new ReadPerformanceMapResultsInvoker();
			queryInvoker.SetContainer(Container);
			var queryOutput = new Output<List<DataReference>>();
			queryInvoker.SetTFFsystems(queryOutput);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
			return queryOutput.Get();
		}

		/// <summary>
		/// Creates an instance of ReadPerformanceMapResultsInvoker
		/// </summary>
		public static ReadPerformanceMapResultsInvoker Create()
		{
			return new ReadPerformanceMapResultsInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public ReadPerformanceMapResultsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public ReadPerformanceMapResultsInvoker SetTFFsystems(Output<List<DataReference>> TFFsystems)
		{
			_args["TFFsystems"] = TFFsystems;
			return this;
		}
		/// <summary>
		/// Invokes ReadPerformanceMapResults and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}

		/// <summary>
		/// Invokes ReadPerformanceMapResults.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "ReadPerformanceMapResults";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
