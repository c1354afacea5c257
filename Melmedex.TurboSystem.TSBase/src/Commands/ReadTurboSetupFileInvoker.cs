using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReadTurboSetupFileInvoker
    {
		/// <summary>
		/// Invokes ReadTurboSetupFile.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Filename)
		{
			var queryInvoker = new ReadTurboSetupFileInvoker();
			queryInvoker.SetContainer(Container);
			queryInvoker.SetFilename(Filename);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes ReadTurboSetupFile and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Filename)
		{
			var queryInvoker = new ReadTurboSetupFileInvoker();
			queryInvoker.SetContainer(Container);
			queryInvoker.SetFilename(Filename);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of ReadTurboSetupFileInvoker
		/// </summary>
		public static ReadTurboSetupFileInvoker Create()
		{
			return new ReadTurboSetupFileInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public ReadTurboSetupFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public ReadTurboSetupFileInvoker SetFilename(System.String Filename)
		{
			_args["Filename"] = Filename;
			return this;
		}
		/// <summary>
		/// Invokes ReadTurboSetupFile and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes ReadTurboSetupFile.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "ReadTurboSetupFile";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
