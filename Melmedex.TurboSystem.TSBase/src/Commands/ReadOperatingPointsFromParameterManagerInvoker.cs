using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReadOperatingPointsFromParameterManagerInvoker
    {
		/// <summary>
		/// Invokes ReadOperatingPointsFromParameterManager.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new ReadOperatingPointsFromParameterManagerInvoker();
			queryInvoker.SetContainer(Container);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes ReadOperatingPointsFromParameterManager and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new ReadOperatingPointsFromParameterManagerInvoker();
			queryInvoker.SetContainer(Container);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of ReadOperatingPointsFromParameterManagerInvoker
		/// </summary>
		public static ReadOperatingPointsFromParameterManagerInvoker Create()
		{
			return new ReadOperatingPointsFromParameterManagerInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public ReadOperatingPointsFromParameterManagerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Invokes ReadOperatingPointsFromParameterManager and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes ReadOperatingPointsFromParameterManager.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "ReadOperatingPointsFromParameterManager";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
