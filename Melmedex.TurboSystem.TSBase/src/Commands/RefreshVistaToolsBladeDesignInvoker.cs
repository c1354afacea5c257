using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshVistaToolsBladeDesignInvoker
    {
		/// <summary>
		/// Invokes RefreshVistaToolsBladeDesign.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshVistaToolsBladeDesignInvoker();
			queryInvoker.SetContainer(Container);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes RefreshVistaToolsBladeDesign and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshVistaToolsBladeDesignInvoker();
			queryInvoker.SetContainer(Container);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of RefreshVistaToolsBladeDesignInvoker
		/// </summary>
		public static RefreshVistaToolsBladeDesignInvoker Create()
		{
			return new RefreshVistaToolsBladeDesignInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public RefreshVistaToolsBladeDesignInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		/// <summary>
		/// Invokes RefreshVistaToolsBladeDesign and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes RefreshVistaToolsBladeDesign.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "RefreshVistaToolsBladeDesign";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
