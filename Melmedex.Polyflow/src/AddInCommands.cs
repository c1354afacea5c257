using System;
using Melmedex.Core.Commands;

namespace Melmedex.Polyflow
{
	// Type-safe Invokers

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class InitSetupPreferencesInvoker
	{
		public static string Name = "InitSetupPreferences";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			InitSetupPreferencesInvoker invoker = new InitSetupPreferencesInvoker();
			invoker.SetSetupContainer(SetupContainer);
			return context.InvokeAsync(InitSetupPreferencesInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			InitSetupPreferencesInvoker invoker = new InitSetupPreferencesInvoker();
			invoker.SetSetupContainer(SetupContainer);
			context.InvokeAsync(InitSetupPreferencesInvoker.Name, invoker._args).Wait();
		}
		public static InitSetupPreferencesInvoker Create()
		{
			return new InitSetupPreferencesInvoker();
		}
		public InitSetupPreferencesInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			this._args["SetupContainer"] = SetupContainer;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(InitSetupPreferencesInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(InitSetupPreferencesInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class InitSolutionPreferencesInvoker
	{
		public static string Name = "InitSolutionPreferences";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			InitSolutionPreferencesInvoker invoker = new InitSolutionPreferencesInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			return context.InvokeAsync(InitSolutionPreferencesInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			InitSolutionPreferencesInvoker invoker = new InitSolutionPreferencesInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			context.InvokeAsync(InitSolutionPreferencesInvoker.Name, invoker._args).Wait();
		}
		public static InitSolutionPreferencesInvoker Create()
		{
			return new InitSolutionPreferencesInvoker();
		}
		public InitSolutionPreferencesInvoker SetSolutionContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			this._args["SolutionContainer"] = SolutionContainer;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(InitSolutionPreferencesInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(InitSolutionPreferencesInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshParametersInvoker
	{
		public static string Name = "RefreshParameters";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string updfilename)
		{
			RefreshParametersInvoker invoker = new RefreshParametersInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.Setupdfilename(updfilename);
			return context.InvokeAsync(RefreshParametersInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string updfilename)
		{
			RefreshParametersInvoker invoker = new RefreshParametersInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.Setupdfilename(updfilename);
			context.InvokeAsync(RefreshParametersInvoker.Name, invoker._args).Wait();
		}
		public static RefreshParametersInvoker Create()
		{
			return new RefreshParametersInvoker();
		}
		public RefreshParametersInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			this._args["SetupContainer"] = SetupContainer;
			return this;
		}
		public RefreshParametersInvoker Setupdfilename(string updfilename)
		{
			this._args["updfilename"] = updfilename;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(RefreshParametersInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(RefreshParametersInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshSetupInvoker
	{
		public static string Name = "RefreshSetup";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshSetupInvoker invoker = new RefreshSetupInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(RefreshSetupInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshSetupInvoker invoker = new RefreshSetupInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(RefreshSetupInvoker.Name, invoker._args).Wait();
		}
		public static RefreshSetupInvoker Create()
		{
			return new RefreshSetupInvoker();
		}
		public RefreshSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(RefreshSetupInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(RefreshSetupInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshSolutionInvoker
	{
		public static string Name = "RefreshSolution";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshSolutionInvoker invoker = new RefreshSolutionInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(RefreshSolutionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshSolutionInvoker invoker = new RefreshSolutionInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(RefreshSolutionInvoker.Name, invoker._args).Wait();
		}
		public static RefreshSolutionInvoker Create()
		{
			return new RefreshSolutionInvoker();
		}
		public RefreshSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(RefreshSolutionInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(RefreshSolutionInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResetExternalDataOutputInvoker
	{
		public static string Name = "ResetExternalDataOutput";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetExternalDataOutputInvoker invoker = new ResetExternalDataOutputInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(ResetExternalDataOutputInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetExternalDataOutputInvoker invoker = new ResetExternalDataOutputInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(ResetExternalDataOutputInvoker.Name, invoker._args).Wait();
		}
		public static ResetExternalDataOutputInvoker Create()
		{
			return new ResetExternalDataOutputInvoker();
		}
		public ResetExternalDataOutputInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(ResetExternalDataOutputInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(ResetExternalDataOutputInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResetSetupInvoker
	{
		public static string Name = "ResetSetup";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetSetupInvoker invoker = new ResetSetupInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(ResetSetupInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetSetupInvoker invoker = new ResetSetupInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(ResetSetupInvoker.Name, invoker._args).Wait();
		}
		public static ResetSetupInvoker Create()
		{
			return new ResetSetupInvoker();
		}
		public ResetSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(ResetSetupInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(ResetSetupInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AboutToResetSetupInvoker
	{
		public static string Name = "AboutToResetSetup";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToResetSetupInvoker invoker = new AboutToResetSetupInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(AboutToResetSetupInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToResetSetupInvoker invoker = new AboutToResetSetupInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(AboutToResetSetupInvoker.Name, invoker._args).Wait();
		}
		public static AboutToResetSetupInvoker Create()
		{
			return new AboutToResetSetupInvoker();
		}
		public AboutToResetSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(AboutToResetSetupInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(AboutToResetSetupInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResetSolutionInvoker
	{
		public static string Name = "ResetSolution";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetSolutionInvoker invoker = new ResetSolutionInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(ResetSolutionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			ResetSolutionInvoker invoker = new ResetSolutionInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(ResetSolutionInvoker.Name, invoker._args).Wait();
		}
		public static ResetSolutionInvoker Create()
		{
			return new ResetSolutionInvoker();
		}
		public ResetSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(ResetSolutionInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(ResetSolutionInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AboutToResetSolutionInvoker
	{
		public static string Name = "AboutToResetSolution";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToResetSolutionInvoker invoker = new AboutToResetSolutionInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(AboutToResetSolutionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToResetSolutionInvoker invoker = new AboutToResetSolutionInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(AboutToResetSolutionInvoker.Name, invoker._args).Wait();
		}
		public static AboutToResetSolutionInvoker Create()
		{
			return new AboutToResetSolutionInvoker();
		}
		public AboutToResetSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(AboutToResetSolutionInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(AboutToResetSolutionInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetMeshFileInvoker
	{
		public static string Name = "SetMeshFile";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
		{
			SetMeshFileInvoker invoker = new SetMeshFileInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.SetFilePath(FilePath);
			return context.InvokeAsync(SetMeshFileInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
		{
			SetMeshFileInvoker invoker = new SetMeshFileInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.SetFilePath(FilePath);
			context.InvokeAsync(SetMeshFileInvoker.Name, invoker._args).Wait();
		}
		public static SetMeshFileInvoker Create()
		{
			return new SetMeshFileInvoker();
		}
		public SetMeshFileInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			this._args["SetupContainer"] = SetupContainer;
			return this;
		}
		public SetMeshFileInvoker SetFilePath(string FilePath)
		{
			this._args["FilePath"] = FilePath;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(SetMeshFileInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(SetMeshFileInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetMeshPreferencesInvoker
	{
		public static string Name = "SetMeshPreferences";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, object meshRestartMode, string meshKey)
		{
			SetMeshPreferencesInvoker invoker = new SetMeshPreferencesInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.SetmeshRestartMode(meshRestartMode);
			invoker.SetmeshKey(meshKey);
			return context.InvokeAsync(SetMeshPreferencesInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, object meshRestartMode, string meshKey)
		{
			SetMeshPreferencesInvoker invoker = new SetMeshPreferencesInvoker();
			invoker.SetSetupContainer(SetupContainer);
			invoker.SetmeshRestartMode(meshRestartMode);
			invoker.SetmeshKey(meshKey);
			context.InvokeAsync(SetMeshPreferencesInvoker.Name, invoker._args).Wait();
		}
		public static SetMeshPreferencesInvoker Create()
		{
			return new SetMeshPreferencesInvoker();
		}
		public SetMeshPreferencesInvoker SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
		{
			this._args["SetupContainer"] = SetupContainer;
			return this;
		}
		public SetMeshPreferencesInvoker SetmeshRestartMode(object meshRestartMode)
		{
			this._args["meshRestartMode"] = meshRestartMode;
			return this;
		}
		public SetMeshPreferencesInvoker SetmeshKey(string meshKey)
		{
			this._args["meshKey"] = meshKey;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(SetMeshPreferencesInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(SetMeshPreferencesInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetResultsPreferencesInvoker
	{
		public static string Name = "SetResultsPreferences";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, object solverRestartMode, string resultKey, string restartKey, string csvKey)
		{
			SetResultsPreferencesInvoker invoker = new SetResultsPreferencesInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			invoker.SetsolverRestartMode(solverRestartMode);
			invoker.SetresultKey(resultKey);
			invoker.SetrestartKey(restartKey);
			invoker.SetcsvKey(csvKey);
			return context.InvokeAsync(SetResultsPreferencesInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, object solverRestartMode, string resultKey, string restartKey, string csvKey)
		{
			SetResultsPreferencesInvoker invoker = new SetResultsPreferencesInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			invoker.SetsolverRestartMode(solverRestartMode);
			invoker.SetresultKey(resultKey);
			invoker.SetrestartKey(restartKey);
			invoker.SetcsvKey(csvKey);
			context.InvokeAsync(SetResultsPreferencesInvoker.Name, invoker._args).Wait();
		}
		public static SetResultsPreferencesInvoker Create()
		{
			return new SetResultsPreferencesInvoker();
		}
		public SetResultsPreferencesInvoker SetSolutionContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			this._args["SolutionContainer"] = SolutionContainer;
			return this;
		}
		public SetResultsPreferencesInvoker SetsolverRestartMode(object solverRestartMode)
		{
			this._args["solverRestartMode"] = solverRestartMode;
			return this;
		}
		public SetResultsPreferencesInvoker SetresultKey(string resultKey)
		{
			this._args["resultKey"] = resultKey;
			return this;
		}
		public SetResultsPreferencesInvoker SetrestartKey(string restartKey)
		{
			this._args["restartKey"] = restartKey;
			return this;
		}
		public SetResultsPreferencesInvoker SetcsvKey(string csvKey)
		{
			this._args["csvKey"] = csvKey;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(SetResultsPreferencesInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(SetResultsPreferencesInvoker.Name, this._args);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class StartCFDPostInvoker
	{
		public static string Name = "StartCFDPost";
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			StartCFDPostInvoker invoker = new StartCFDPostInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			return context.InvokeAsync(StartCFDPostInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			StartCFDPostInvoker invoker = new StartCFDPostInvoker();
			invoker.SetSolutionContainer(SolutionContainer);
			context.InvokeAsync(StartCFDPostInvoker.Name, invoker._args).Wait();
		}
		public static StartCFDPostInvoker Create()
		{
			return new StartCFDPostInvoker();
		}
		public StartCFDPostInvoker SetSolutionContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer)
		{
			this._args["SolutionContainer"] = SolutionContainer;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(StartCFDPostInvoker.Name, this._args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(StartCFDPostInvoker.Name, this._args);
		}
	}
}
