using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.EngineeringData.DataProvider;
namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// <para>
	///     Unloads CAD Material from a material library file.
	/// </para>
	/// </summary>
	[
	CommandAttribute("UnloadCADMaterials")
	]
	public class UnloadCADMaterials : ICommand, ICommandBase
	{
		/// <summary>
		/// <para>Source for the file.</para>
		/// </summary>
		[ParameterAttribute()]
		public string Source;
		/// <summary>
		///     See the base class for information about how
		///     this method is used.
		/// </summary>
		public void Execute(IFullContext context)
		{
			string uri = Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(Source, true);

			using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
			{
				if (Addin.LibraryManager.RecordExists(uri))
				{
					Addin.LibraryManager.Remove(context, uri);
				}
			}

			Melmedex.Core.DataModel.DataReference file = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context, Source);
			if (file != null)
			{
				Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, file, false, true);
			}

			context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Addin.Favorite.ContainerReference));
		}

		#region Generated Command Code
		#region Public Methods

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     UnloadCADMaterials command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return context.InvokeAsync(command);
		}

		/// <summary>
		///     Invokes an instance of the UnloadCADMaterials
		///     command and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static void InvokeAndWait(IProtectedContext context, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			context.InvokeAsync(invocation, command).Wait();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     UnloadCADMaterials command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="progressMonitor">The <see
		///     cref="IProgressMonitor"/> to monitor progress of
		///     this execution.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return context.InvokeAsync(progressMonitor, command);
		}

		/// <summary>
		///     Invokes an instance of the UnloadCADMaterials
		///     command and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="progressMonitor">The <see
		///     cref="IProgressMonitor"/> to monitor progress of
		///     this execution.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			invocation.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invocation, command).Wait();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     UnloadCADMaterials command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		///     Invokes an instance of the UnloadCADMaterials
		///     command and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		// CurrentContext overloads
		
		/// <summary>
		///     Asynchronously invokes an instance of the
		///     UnloadCADMaterials command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static CommandAsyncResult InvokeAsync(System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		/// <summary>
		///     Invokes an instance of the UnloadCADMaterials
		///     command and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static void InvokeAndWait(System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invocation, command).Wait();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     UnloadCADMaterials command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		///     Invokes an instance of the UnloadCADMaterials
		///     command and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		/// <param name="Source">
			/// No documentation found. Documentation from derived version of this member (<see cref="Source"/>) 
		/// </param>
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		public static UnloadCADMaterials Create()
		{
			return new UnloadCADMaterials();
		}

		public static UnloadCADMaterials Create(System.String Source)
		{
			UnloadCADMaterials command = new UnloadCADMaterials(); command.SetSource(Source);
			return command;
		}
		
		/// <summary>
		/// Sets the Source parameter for this instance of the
		/// command, which defines a value for this execution of
		/// the command.
		/// </summary>
		/// <para>Source for the file.</para>
		public UnloadCADMaterials SetSource(System.String new_Source)
		{
			this.Source = new_Source;
			_arguments_.Add("Source");

			return this;
		}

		/// <summary>
		/// Invokes this instance of the command and waits for its execution
		/// to finish.
		/// </summary>
		/// <param name="context">
		///     The context in which the command will execute.
		/// </param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// Asynchronously invokes this instance of the command.
		/// </summary>
		/// <param name="context">
		///     The context in which the command will execute.
		/// </param>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary>
		/// Asynchronously invokes this instance of the command.
		/// </summary>
		/// <param name="progressMonitor">
		///     The progressMonitor to monitor progress of this
		///     execution.
		/// </param>
		/// <param name="context">
		///     The context in which the command will execute.
		/// </param>
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// Asynchronously invokes this instance of the command.
		/// </summary>
		/// <param name="progressMonitor">
		///     The progressMonitor to monitor progress of this
		///     execution.
		/// </param>
		/// <param name="context">
		///     The context in which the command will execute.
		/// </param>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if(_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); }
				return _argumentsList_;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			switch(paramName)
			{
			}
			return null;
		}

		#endregion
		#endregion
	}
}
