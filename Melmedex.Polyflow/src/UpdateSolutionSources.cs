namespace Melmedex.Polyflow
{
	using System;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.ProjectSchematic;
	using System.CodeDom.Compiler;
	[CommandAttribute("UpdateSolutionSources", Namespace="Polyflow", Exposure=(ExposureLevel.Intermediate))]
[DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSolution", "UpdateSolutionSources")]

	public class UpdateSolutionSources : ICommand
	{
		[ParameterAttribute()]
		public DataContainerReference Container;
		
		[ParameterAttribute()]
		public SourceContainerDictionary SourceContainers;
		
		public void Execute(IFullContext context)
		{
			Console.WriteLine("==== Entering in UpdateSolutionSources command ===");
			PolyflowRc polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(Container, context);
			if (polyflowRc.GetWorkingDirectory(context) != null)
			{
				polyflowRc.UpdateInputs(context);
			}
			PolyflowSolution solution = (PolyflowSolution)Utilities.GetPolyflowResObject(Container, context);
			if (solution != null)
			{
				solution.SetSetupConnection(context);
				solution.UpdateUpstreamConnections(context, SourceContainers);
				solution.UpstreamChanged(context);
				solution.UpstreamChanged(context);
			}
			Console.WriteLine("==== Leaving in UpdateSolutionSources command ===");
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return context.InvokeAsync (theCmd_ValueTypeUnlikely);}
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait (IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); InvokeConfiguration invCfg = new InvokeConfiguration(); invCfg.WillBeWaitedFor = true; context.InvokeAsync (invCfg, theCmd_ValueTypeUnlikely).Wait (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return context.InvokeAsync (progressMonitor, theCmd_ValueTypeUnlikely);}
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait (IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); InvokeConfiguration invCfg = new InvokeConfiguration(); invCfg.WillBeWaitedFor = true; invCfg.ProgressMonitor = progressMonitor; context.InvokeAsync (invCfg, theCmd_ValueTypeUnlikely).Wait (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return context.InvokeAsync (invokeConfiguration, theCmd_ValueTypeUnlikely);}
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait (IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true; context.InvokeAsync (invokeConfiguration, theCmd_ValueTypeUnlikely).Wait (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return CurrentContext.AsCommandContext.InvokeAsync(theCmd_ValueTypeUnlikely);}
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); InvokeConfiguration invCfg = new InvokeConfiguration(); invCfg.WillBeWaitedFor = true; CurrentContext.AsCommandContext.InvokeAsync (invCfg, theCmd_ValueTypeUnlikely).Wait (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return CurrentContext.AsCommandContext.InvokeAsync (invokeConfiguration, theCmd_ValueTypeUnlikely);}
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait (Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true; CurrentContext.AsCommandContext.InvokeAsync (invokeConfiguration, theCmd_ValueTypeUnlikely).Wait (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static UpdateSolutionSources Create () { return new UpdateSolutionSources (); }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static UpdateSolutionSources Create (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) { UpdateSolutionSources theCmd_ValueTypeUnlikely = new UpdateSolutionSources (); theCmd_ValueTypeUnlikely.SetContainer (Container); theCmd_ValueTypeUnlikely.SetSourceContainers (SourceContainers); return theCmd_ValueTypeUnlikely; }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public UpdateSolutionSources SetContainer (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) { Container = new_Container; _arguments_.Add ("Container"); return this; }
			[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public UpdateSolutionSources SetSourceContainers (Melmedex.ProjectSchematic.SourceContainerDictionary new_SourceContainers) { SourceContainers = new_SourceContainers; _arguments_.Add ("SourceContainers"); return this; }
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait (IProtectedContext context) { context.InvokeAsync(this).Wait(); }
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (IProtectedContext context) { return context.InvokeAsync(this); }
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait (IProgressMonitor progressMonitor, IProtectedContext context) { context.InvokeAsync(progressMonitor, this).Wait(); }
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync (IProgressMonitor progressMonitor, IProtectedContext context) { return context.InvokeAsync(progressMonitor, this); }
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {get {return _argumentsList_;} set {_argumentsList_ = new System.Collections.Generic.List<string>(value);}}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] public static string _GetDocumentation_ (string paramName)
		{
		 if (paramName.Length == 0) return "<summary>\r\n This is the callback function called when the upstream dependencies change\r\n for Polyflow Solution Cell.  Needed to transfer results (res,rst,csv) from \r\n a Polyflow system to another Polyflow system\r\n </summary>";
		if (paramName == "Container") return "Input : reference to Solution container";
		if (paramName == "SourceContainers") return "Input : list of upstream containers of the Solution container";
		return null;
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_ {
		 get {if (_argumentsList_ == null) {_argumentsList_ = new System.Collections.Generic.List<string>();} return _argumentsList_;}}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;
	}
}
