using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using System.Linq;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.State;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.UtilsHelper;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;

namespace Melmedex.EngineeringData.Commands
{
/// <summary>
///  GetEngineeringDataCellState command will query the material to get the state
///  so that project cell can update its state
///  </summary>
[Query("GetEngineeringDataCellState", Exposure = ExposureLevel.Guaranteed)]
public class GetEngineeringDataCellState : IQuery
{
	[Parameter]
	public DataContainerReference Container;

	[Parameter( IsReturnValue = true, IsOptional = true )] 
	public Output<Melmedex.ProjectSchematic.Queries.ComponentState> State;

	 /// <summary>
	/// The default Workbench state for the component.
	/// </summary>
	[Parameter(IsOptional = true)]
	public Dictionary<string, Object> DefaultState;

	/// <summary>
	/// Define the query
	/// </summary>
	/// <param name="context"> The context the query is being executed in. </param>
	public void Execute(IQueryContext context)
	{
		TraceWrapper.WriteLine(string.Format("GetEngineeringDataCellState", new object[0])); 
				
		ProjectSchematic.State defaultState = DefaultState != null && DefaultState.TryGetValue("State", out object defaultStateValue) ? (ProjectSchematic.State) defaultStateValue : ProjectSchematic.State.Unknown;
		if (Util.GetEDContainer(context, Container, false) == null) return;
		using (LockHelper.ContainerReadLock(context, Container))
		{
			FilterDataColl filters = Addin.GetContainerFilters(context, Container);
			FilterDataColl containerfilter = FilterInformation.GetContainerFilter(Container);
			if (containerfilter != null && !containerfilter.Equals(filters))
			{
				GetMaterialState.ResetState(context, Container);
			}
			FilterInformation.ActiveStateFilter = filters;
			IEnumerable<DataReference> result = null;
			bool allMaterialsSuppressed = true;
			// The container starts as not defined.
			// The first material that is not valid decides the state,
			// otherwise the state of the last checked material is used.
			EnumState eMatState = EnumState.Noset;	
			// get all Material entity under this container
			result = context.Project.GetDataReferencesByType(Container, "Material");
			TraceWrapper.WriteLine(string.Format("GetEngineeringDataCellState material count={0}", result.Count()));
			foreach (DataReference materialRef in result) 
			{ 
				// no-ops if we haven't loaded the data yet or it is suppressed.
				if (Util.IsEntitySuppressed(context, materialRef, false)) 
				{ 
					continue; 
				} 
				// get the material state out from all materials
				eMatState = ValidationUtil.GetState(context, materialRef).State;
				// stop at the first material that is not valid
				if (eMatState != EnumState.Valid)
				{
					break;
				}
			}	

			// check if the setting is disable-all-material
			foreach (DataReference materialRef in result) 
			{
				MaterialDataObject materialData = context.Project.Bind<MaterialDataObject>(materialRef); 
				if (!materialData.Suppressed) 
				{ 
					allMaterialsSuppressed = false; 
					break; 
				} 
			}

			// If all materials in this container are suppressed,
			// the container is treated as not defined
			if (allMaterialsSuppressed)
			{
				eMatState = EnumState.Noset;
			}

			string wbStateTip = "";
			ProjectSchematic.State wbState = ProjectSchematic.State.NotDefined;
			switch(eMatState)
			{
			case EnumState.Noset:
				wbState = ProjectSchematic.State.ValueManual;
				wbStateTip = "wb2qh_resourcescell_nfd"; 
				break;
			case EnumState.Invalidset:
				wbState = ProjectSchematic.State.ValueManual;
				wbStateTip = "wb2qh_resourcescell_invd";  
				break;
			case EnumState.Valid:
				wbState = ProjectSchematic.State.NotDefined;
				if (defaultState == ProjectSchematic.State.UpToDate)
				{
					wbStateTip = "wb2qh_resourcescell_rfrq";
				}
				else if (defaultState == ProjectSchematic.State.NeedsUpdate)
				{
					wbStateTip = "wb2qh_resourcescell_nfd";
				}
				else
				{
					wbStateTip = "wb2qh_uptodate";
				}
				break;

			}

			this.State.Set(new ProjectSchematic.Queries.ComponentState(wbState, wbStateTip));
		}
	}


		#region Extra invokes
		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			context.InvokeAsync(cmd);

			return output;
		}

		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in synchronously.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig, cmd).Wait();

			return output.Get();
		}

		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="progressMonitor">Progress monitor used to monitor command progress.
		/// The progress monitor is created by the invoker of the command and might be used by
		/// one or more commands. There might or might not be any cancel behaviour. If there is
		/// no cancel support query execution must not be stopped in any way. </param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			context.InvokeAsync(progressMonitor, cmd);

			return output;
		}

		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in synchronously.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="progressMonitor">Progress monitor used to monitor command progress.
		/// The progress monitor is created by the invoker of the command and might be used by
		/// one or more commands. There might or might not be any cancel behaviour. If there is
		/// no cancel support query execution must not be stopped in any way.</param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			invokeConfig.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig, cmd).Wait();

			return output.Get();
		}

		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="invokeConfiguration">Invoke configuration. When query might extend synchornzied block
		/// WillBeWaitedFor must be set to true so that it will be invoked directly when current block is finished.</param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			context.InvokeAsync(invokeConfiguration, cmd);

			return output;
		}

		/// <summary>
		/// Invoke the command on the </see cref="IQueryContext"/> passed in synchronously.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <param name="invokeConfiguration">Invoke configuration. When query might extend synchornzied block
		/// WillBeWaitedFor must be set to true so that it will be invoked directly when current block is finished.</param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, cmd).Wait();

			return output.Get();
		}

		/// <summary>
		/// Invoke the command on <see cref="QueryContextExtensions.CurrentContext"/> </see> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			CurrentContext.AsQueryContext.InvokeAsync(cmd);

			return output;
		}

		/// <summary>
		/// Invoke the command on </see cref="QueryContextExtensions.CurrentContext"/> passed in synchronously.
		/// </summary>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ProjectSchematic.Queries.ComponentState InvokeAndWait(
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			var invokeConfig = new InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, cmd).Wait();

			return output.Get();
		}

		/// <summary>
		/// Invoke the command on </see cref="QueryContextExtensions.CurrentContext"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="invokeConfiguration">Invoke configuration. When query might extend synchornzied block
		/// WillBeWaitedFor must be set to true so that it will be invoked directly when current block is finished.</param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);

			return output;
		}

		/// <summary>
		/// Invoke the command on </see cref="QueryContextExtensions.CurrentContext"/> passed in synchronously.
		/// </summary>
		/// <param name="invokeConfiguration">Invoke configuration. When query might extend synchornzied block
		/// WillBeWaitedFor must be set to true so that it will be invoked directly when current block is finished.</param>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ProjectSchematic.Queries.ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration,
				DataContainerReference Container,Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();

			return output.Get();
		}

		/// <summary>
		/// Creates a new query instance.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetEngineeringDataCellState Create()
		{
			return new GetEngineeringDataCellState();
		}

		/// <summary>
		/// Creates a new query instance with the <see cref="Container"/> parameter pre-populated with the
		/// value specified.
		/// </summary>
		/// <param name="Container"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetEngineeringDataCellState Create(DataContainerReference Container)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			return cmd;
		}

		/// <summary>
		/// Creates a new query instance with the following parameters pre-populated with the
		/// given values: <see cref="Container"/>, <see cref="DefaultState"/>.
		/// </summary>
		/// <param name="Container"></param>
		/// <param name="DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetEngineeringDataCellState Create(DataContainerReference Container,
			Dictionary<string, Object> DefaultState)
		{
			var cmd = new GetEngineeringDataCellState();
			cmd.SetContainer(Container);

			var output = new Output<ProjectSchematic.Queries.ComponentState>();
			cmd.SetState(output);
			cmd.SetDefaultState(DefaultState);

			return cmd;
		}

		/// <summary>
		/// Sets the value for the parameter <see cref="Container"/>.
		/// </summary>
		/// <param name="new_Container"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetEngineeringDataCellState SetContainer(
			DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add(nameof(Container));
			return this;
		}

		/// <summary>
		/// Sets the value for the parameter <see cref="State"/>.
		/// </summary>
		/// <param name="new_State"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetEngineeringDataCellState SetState(
			Output<ProjectSchematic.Queries.ComponentState> new_State)
		{
			this.State = new_State;
			_arguments_.Add(nameof(State));
			return this;
		}
		
		/// <summary>
		/// Sets the value for the parameter <see cref="DefaultState"/>. The default Workbench state for the component.
		/// </summary>
		/// <param name="new_DefaultState"></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetEngineeringDataCellState SetDefaultState(
			Dictionary<string, Object> new_DefaultState)
		{
			DefaultState = new_DefaultState;
			_arguments_.Add(nameof(DefaultState));
			return this;
		}
		
		/// <summary>
		/// Invokes the query on the <see cref="ProjectSystem.SynchronizedContainer"/> passed in synchronously.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context)
		{
			if (this.State == null)
			{
				// Add default output value, to have valid command syntax.
				SetState(new Output<ProjectSchematic.Queries.ComponentState>());
			}
			context.InvokeAsync(this).Wait();
			return this.State.Get();
		}

		/// <summary>
		/// Invokes the query on the <see cref="ProjectSystem.SynchronizedContainer"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="context"> The context agains which to execute the query. </param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context)
		{
			if (this.State == null)
			{
				// Add default output value, to have valid command syntax.
				SetState(new Output<ProjectSchematic.Queries.ComponentState>());
			}
			context.InvokeAsync(this);
			return this.State;
		}

		/// <summary>
		/// Invokes the query on the <see cref="ProjectSystem.SynchronizedContainer"/> passed in synchronously.
		/// </summary>
		/// <param name="progressMonitor">Progress monitor can be used to report command progress.</param>
		/// <param name="context"> The context agains which to execute the query. </param>
		/// <returns>
		/// The result of the query.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ProjectSchematic.Queries.ComponentState InvokeAndWait(IProgressMonitor progressMonitor,
			IQueryContext context)
		{
			if (this.State == null)
			{
				// Add default output value, to have valid command syntax.
				SetState(new Output<ProjectSchematic.Queries.ComponentState>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.State.Get();
		}

		/// <summary>
		/// Invokes the query on the <see cref="ProjectSystem.SynchronizedContainer"/> passed in asynchronously.
		/// Returns the output upon invoke.
		/// </summary>
		/// <param name="progressMonitor">Progress monitor can be used to report command progress.</param>
		/// <param name="context"> The context agains which to execute the query. </param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<ProjectSchematic.Queries.ComponentState> InvokeAsync(IProgressMonitor progressMonitor,
			IQueryContext context)
		{
			if (this.State == null)
			{
				// Add default output value, to have valid command syntax.
				SetState(new Output<ProjectSchematic.Queries.ComponentState>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.State;
		}

		#endregion

		#region Argument specification

		/// <summary>
		/// Returns all parameters that have <b>explicitly</b> been set to a value, either by the
		/// command declaration or by a script running the command.
		/// </summary>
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
		#endregion

		#region Documentation provider

		/// <summary>
		/// Returns documentation for each parameter.
		/// Passing an empty string outputs command documentation, while passing in parameter name
		/// outputs a specific parameter's documentation.
		/// </summary>
		/// <param name="paramName">Parameter name for which to return documentation.</param>
		/// <returns>Parameter documentation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static String _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n GetEngineeringDataCellState command will query the material to get the state\r\n so that project cell can update its state\r\n </summary>";
			}
			if (paramName == @"DefaultState")
			{
				return @"The default Workbench state for the component.";
			}
			return null;
		}

		#endregion
	#region private class members
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;


		/// <summary>
        /// A list of parameters that have been set either by the
        /// command declaration or by a script running the command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
		List<string> _argumentsList_;
		#endregion
		/// <summary>
        /// A list of parameters that have been set either by the
        /// command declaration or by a script running the command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
		List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}

	
}
}
