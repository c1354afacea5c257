using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.Polyflow
{
	[Command("Exit", Namespace="Polyflow", Exposure=ExposureLevel.Platform)]
	[DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "Exit")]
	[DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "Exit")]
	public class Exit : ICommand
	{
		[Parameter]
		public DataContainerReference Container;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IFullContext context)
		{
			Console.WriteLine("In Exit command ..");
// setup
			PolyflowSetup setup = Utilities.GetPolyflowDatObject(Container, context) as PolyflowSetup;
			if (setup != null)
			{
				Console.WriteLine("calling setup.Exit..");
				PolydataRc polydataRc = Utilities.GetPolydataRcObject(Container, context) as PolydataRc;
				if (polydataRc == null) return;
				string workingDir = polydataRc.GetWorkingDirectory(context);
				if (string.IsNullOrEmpty(workingDir)) return;

				if (System.IO.File.Exists(System.IO.Path.Combine(workingDir, "polydata.lok")))
				{
					string path = System.IO.Path.Combine(workingDir, "polydata.killed");
					string str = "Polydata killed by user (Exit command)";
					System.IO.StreamWriter file = new System.IO.StreamWriter(path);
					file.Write(str);
					file.Close();
				}
				setup.Exit(context);
			}

// solution
			PolyflowSolution solution = Utilities.GetPolyflowResObject(Container, context) as PolyflowSolution;
			if (solution != null)
			{
				solution.StopSolverTask(context);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Exit Create()
		{
			return new Exit();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Exit Create(DataContainerReference Container)
		{
			Exit command = new Exit();
			command.SetContainer(Container);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Exit SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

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
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return @"<summary>
 Stops the editor (Polydata) or the solver (Polyflow) given a Polyflow Setup or Solution Container
 <example> 
 <code>
     setup1.Exit()
 </code>
     This command will stop the editor (Polydata) of the selected Setup cell. 
 </example>
 <example> 
 <code>
     solver1.Exit()
 </code>
     This command will stop the solver (Polyflow) of the selected Solution cell. 
 </example>
 </summary>";
			else if (paramName == "Container")
				return "Command argument giving a Polyflow Container";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}

	[Command("ImportMesh", Namespace="Polyflow", Exposure=ExposureLevel.Platform)]
	[DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "ImportMesh")]
	public class ImportMesh : ICommand
	{
		[Parameter]
		public DataContainerReference SetupContainer;
		[Parameter(SpecType=typeof(FilePathSpec))]
		public string FilePath;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IFullContext context)
		{
			if (Utilities.GetContainerObject(SetupContainer, context, Addin.polyflowDatContainerKey) as PFLContainer == null)
				return;
			PolyflowMesh mshCont = Utilities.GetPolyflowMshObject(SetupContainer, context) as PolyflowMesh;
			if (mshCont == null)
				return;
			bool bConvert = mshCont.MeshReadingMode == PolyflowMesh.eMeshReading.Convert;
			string extensionName = System.IO.Path.GetExtension(FilePath);
			string fileName = System.IO.Path.GetFileName(FilePath);
			if (extensionName == ".neu" || fileName == "neu")
			{
				ConvertGambitFile.InvokeAndWait(context, SetupContainer, FilePath);
			}
			else if (extensionName == ".poly" || fileName == "poly")
			{
				if (bConvert)
					ConvertPolycemFile.InvokeAndWait(context, SetupContainer, FilePath);
				else
				{
					InitSetupPreferences.InvokeAndWait(context, SetupContainer);
					string ext = ".msh";
					Addin.BackupFiles(context, SetupContainer, ext);
					ext = ".poly";
					Addin.BackupFiles(context, SetupContainer, ext);
					SetMeshFile.InvokeAndWait(context, SetupContainer, FilePath);
				}
			}
			else if (extensionName == ".msh" || fileName == "msh")
			{
				System.IO.StreamReader sr = new System.IO.StreamReader(FilePath);
				string defLine = sr.ReadLine();
				bool bBegin = false;
				if (defLine.Contains("BEGIN"))
					bBegin = true;
				sr.Close();
				if (bBegin || !bConvert)
				{
					InitSetupPreferences.InvokeAndWait(context, SetupContainer);
					string ext = ".msh";
					Addin.BackupFiles(context, SetupContainer, ext);
					SetMeshFile.InvokeAndWait(context, SetupContainer, FilePath);
				}
				else
				{
					ConvertFluentFile.InvokeAndWait(context, SetupContainer, FilePath);
				}
			}
			else
			{
				throw new System.ApplicationException(Message.Format(" Unable to read the file : {0} (found unknown extension).", FilePath));
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ImportMesh Create()
		{
			return new ImportMesh();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ImportMesh Create(DataContainerReference SetupContainer, string FilePath)
		{
			ImportMesh command = new ImportMesh();
			command.SetSetupContainer(SetupContainer);
			command.SetFilePath(FilePath);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ImportMesh SetSetupContainer(DataContainerReference new_SetupContainer)
		{
			SetupContainer = new_SetupContainer;
			_arguments_.Add("SetupContainer");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ImportMesh SetFilePath(string new_FilePath)
		{
			FilePath = new_FilePath;
			_arguments_.Add("FilePath");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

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
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return @"<summary>
 Allows to import a mesh file (gambit *.neu file, *.poly file, *.msh Fluent Mesh file
 or Polyflow Mesh file).
 For *.neu and *.poly and a *.msh fluent file, a mesh conversion is automatically 
 performed to get eventually a Polyflow Mesh file (*.msh)
 <example> 
 <code>
     setup1.ImportMesh(FilePath=""D:/temp/swell.msh"")
 </code>
     This command will copy the swell.msh file from the D:\temp directory 
     into the directory of the current Polyflow system. 
 </example>
 </summary>";
			else if (paramName == "SetupContainer")
				return "Input : Polyflow setup container";
			else if (paramName == "FilePath")
				return "Input : path of mesh file to be imported (*.neu, *.poly or *.msh)";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}

}
