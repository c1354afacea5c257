namespace Melmedex.TurboSystem.TSBase.Commands
{
	using System.CodeDom.Compiler;

	using System.Collections.Generic;

	using Melmedex.Core;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	using Melmedex.CFX.Foundation;

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteBGDFilesCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, List<string> Filenames)
		{
			var invoker = new DeleteBGDFilesCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetFilenames(Filenames);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<string> Filenames)
		{
			var invoker = new DeleteBGDFilesCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetFilenames(Filenames);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static DeleteBGDFilesCommandInvoker Create() { return new DeleteBGDFilesCommandInvoker(); }
		
		public DeleteBGDFilesCommandInvoker SetContainer(DataContainerReference Container) { _args["Container"] = Container; return this; }
		
		public DeleteBGDFilesCommandInvoker SetFilenames(List<string> Filenames) { _args["Filenames"] = Filenames; return this; }
		
		public static string Name = "DeleteBGDFilesCommand";
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(DeleteBGDFilesCommandInvoker.Name, _args).Wait();
		}
		
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(DeleteBGDFilesCommandInvoker.Name, _args);
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
	}
}
