using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshTurboSetupInvoker
    {
		/// <summary>
		/// Invokes RefreshTurboSetup.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshTurboSetupInvoker();
			queryInvoker.SetContainer(Container);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes RefreshTurboSetup and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var queryInvoker = new RefreshTurboSetupInvoker();
			queryInvoker.SetContainer(Container);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of RefreshTurboSetupInvoker
		/// </summary>
		public static RefreshTurboSetupInvoker Create()
		{
			return new RefreshTurboSetupInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public RefreshTurboSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		/// <summary>
		/// Invokes RefreshTurboSetup and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes RefreshTurboSetup.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "RefreshTurboSetup";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
