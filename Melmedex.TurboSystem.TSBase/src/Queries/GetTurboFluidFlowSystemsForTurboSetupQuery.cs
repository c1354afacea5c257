namespace Melmedex.TurboSystem.TSBase.Queries
{
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;
using global::Melmedex.Core.DataSpecs;
/// <summary>
/// Returns the Data References to the Turbo Fluid Flow systems used by the Turbo Setup for Performance Maps.
/// </summary>
[Melmedex.Core.Commands.Query("GetTurboFluidFlowSystemsForTurboSetup", Exposure=ExposureLevel.Unspecified, Namespace="Turbo")]
[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "GetTurboFluidFlowSystems")]
public class GetTurboFluidFlowSystemsForTurboSetupQuery : Melmedex.Core.Commands.IQuery 
{
	/// <summary>
	/// TurboSetup Container
	/// </summary>
	[Melmedex.Core.Commands.Parameter]
	public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container ;
	/// <summary>
	/// Data References to the associated Turbo Fluid Flow systems
	/// </summary>
	[Melmedex.Core.Commands.Parameter(Default=null, IsReturnValue=true)]
	public Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> TFFsystems ;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_ ;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private System.Collections.Generic.List<string> _argumentsList_ ;
	/// <summary>
	/// Executes the query.
	/// </summary>
	public void Execute(Melmedex.Core.Commands.IQueryContext context) 
	{
		DataReference workingTSS = null;
		using (((Melmedex.Core.Commands.IReadLockContainer)(context)).ContainerReadLock(this.Container)) 
		{
			foreach (DataReference dr in ((Melmedex.Core.DataModel.IExecutionContext)(context)).Project.GetDataReferencesByType(this.Container, "TurboSetupProperties")) 
			{
				workingTSS = dr;
				break;
			}
		}
		DataReferenceSet designPoints = GetAllSystemsQuery.InvokeAndWait(context);
		List<DataReference> tffs = new List<DataReference>();
		foreach (DataReference DR in designPoints) 
		{
			if (DR.BaseName == "TFF") 
			{
				tffs.Add(DR);
			}
		}
		List<DataReference> clOut = new List<DataReference>();
		foreach (DataReference DR in tffs) 
		{
			Dictionary<string, string> attr = new Dictionary<string, string>();
			using (((Melmedex.Core.Commands.IReadLockContainer)(context)).ContainerReadLock(DR.Container)) 
			{
				attr = ((Dictionary<string, string>)(((Melmedex.Core.DataModel.IExecutionContext)(context)).Project.GetProperty(DR, "Attributes")));
			}
			if (attr.ContainsKey("TurboSetup") && attr["TurboSetup"] == workingTSS.ToString()) 
			{
				clOut.Add(DR);
			}
		}
		this.TFFsystems.Set(clOut);
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		context.InvokeAsync(qry);
		return output;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, qry).Wait();
		return output.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		context.InvokeAsync(progressMonitor, qry);
		return output;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		invokeConfiguration.ProgressMonitor = progressMonitor;
		context.InvokeAsync(invokeConfiguration, qry).Wait();
		return output.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		context.InvokeAsync(invokeConfiguration, qry);
		return output;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, qry).Wait();
		return output.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(qry);
		return output;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, qry).Wait();
		return output.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, qry);
		return output;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, qry).Wait();
		return output.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery Create() 
	{
		return new Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) 
	{
		GetTurboFluidFlowSystemsForTurboSetupQuery qry = new Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery();
		qry.SetContainer(Container);
		Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> output = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
		qry.SetTFFsystems(output);
		return qry;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) 
	{
		this.Container = new_Container;
		this._arguments_.Add("Container");
		return this;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupQuery SetTFFsystems(Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> new_TFFsystems) 
	{
		this.TFFsystems = new_TFFsystems;
		this._arguments_.Add("TFFsystems");
		return this;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context) 
	{
		if(this.TFFsystems == null)
			this.SetTFFsystems(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
		context.InvokeAsync(this).Wait();
		return this.TFFsystems.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context) 
	{
		if(this.TFFsystems == null)
			this.SetTFFsystems(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
		context.InvokeAsync(this);
		return this.TFFsystems;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context) 
	{
		if(this.TFFsystems == null)
			this.SetTFFsystems(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
		context.InvokeAsync(progressMonitor, this).Wait();
		return this.TFFsystems.Get();
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context) 
	{
		if(this.TFFsystems == null)
			this.SetTFFsystems(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
		context.InvokeAsync(progressMonitor, this);
		return this.TFFsystems;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
	{
		get
		{
			return this._argumentsList_;
		}
		set
		{
			this._argumentsList_ = new System.Collections.Generic.List<string>(value);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static string _GetDocumentation_(string paramName) 
	{
		if (paramName.Length == 0)
			return "<summary>\r\n Returns the Data References to the Turbo Fluid Flow systems used by the Turbo Setup for Performance Maps.\r\n </summary>";
		if (paramName == "Container")
			return "TurboSetup Container";
		if (paramName == "TFFsystems")
			return "Data References to the associated Turbo Fluid Flow systems";
		return null;
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private System.Collections.Generic.List<string> _arguments_
	{
		get
		{
			if (this._argumentsList_ == null)
				this._argumentsList_ = new System.Collections.Generic.List<string>();
			return this._argumentsList_;
		}
	}
}
}
