using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshPerformanceMapInvoker
    {
		/// <summary>
		/// Invokes RefreshPerformanceMap.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshPerformanceMapInvoker();
			queryInvoker.SetContainer(Container);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes RefreshPerformanceMap and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshPerformanceMapInvoker();
			queryInvoker.SetContainer(Container);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of RefreshPerformanceMapInvoker
		/// </summary>
		public static RefreshPerformanceMapInvoker Create()
		{
			return new RefreshPerformanceMapInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public RefreshPerformanceMapInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		/// <summary>
		/// Invokes RefreshPerformanceMap and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes RefreshPerformanceMap.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "RefreshPerformanceMap";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
