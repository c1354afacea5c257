using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// <para>
	///    Populates the favorite items container with the user's favorite items.
	/// </para>
	/// <para>
	///    Returns the favorite items container.
	/// </para>
	/// </summary>
	/// <example>
	/// <para>
	///    The following example creates a new Engineering Data system and queries the default material, Structural Steel.
	/// </para>
	/// <code>
	/// template = GetTemplate(TemplateName="EngData")
	/// system = template.CreateSystem(Position="Default")
	/// 
	/// favoritesContainer = EngData.LoadFavoriteItems()
	/// structuralSteel = favoritesContainer.GetMaterial(Name="Structural Steel")
	/// </code>
	/// </example>
	[
	CommandAttribute("LoadFavoriteItems", Exposure=ExposureLevel.Internal)
	]
	[
	Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("ignore:Engineering Data Favorite Items Container", "Load")
	]
	public class LoadFavoriteItems : ICommand, ICommandBase, IUndoRedo
	{
		/// <summary>
		/// <para>The favorite items container.</para>
		/// </summary>
		[ParameterAttribute(IsReturnValue=true, ReturnValueVariableName="favorites")]
		public Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> Favorites;
		/// <summary>
		///     See the base class for information about how
		///     this method is used.
		/// </summary>
		public void Execute(IFullContext context)
		{
			// Get all the EngData containers
			var engDataContainers = context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data");

			if (engDataContainers == null || engDataContainers.Count == 0)
				return;

			// Should not be more than one
			var containerReference = engDataContainers[0];
			var EDContainer = Util.GetEDContainer(context.Project, containerReference, false);
			if (EDContainer == null)
				return;

			DataContainerReference favoriteReference = Addin.Favorite.ContainerReference;
			Favorites.Set(favoriteReference);

			if (Addin.Favorite.Container.Populated)
				return;

			using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerWriteLock(context, favoriteReference))
			{
				lock (FavoriteManager.ClassLock)
				{
					foreach (ItemRecord ir in Addin.Favorite.Materials)
					{
						// Only write ones that aren't written yet.
						if (ir.AssociatedItem == null)
						{
							Melmedex.EngineeringData.Material.IMaterial m = new Melmedex.EngineeringData.Material.MaterialClass();
							if (Melmedex.EngineeringData.DataProvider.DataProviderManager.DataSourceExists(ir.Source))
							{
								try
								{
									ReadMaterial.DoReadMaterial(m, ir.Source, ir.Name);

									Melmedex.EngineeringData.Utilities.DependencyManager.ResetDependency(m, null);

									ir.AssociatedItem = new Melmedex.EngineeringData.DataModel.MaterialDataObject(m, Addin.Favorite.Container).GetDataReference();

									//Load the matching curvefits from library data.
									using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
									{
										Addin.GraphingManager.CreateGraphableDataObject(context, m);
									}
								}
								catch
								{
									//just forging on making sure other favorites are loaded
								}
							}
						}
					}
				}

				Addin.Favorite.Container.Populated = true;
			}
		}
		public void Redo(IFullContext context)
		{
		}
		public void Undo(IFullContext context)
		{
		}

		#region Generated Command Code
		#region Public Methods

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     LoadFavoriteItems command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		public static Output<DataContainerReference> InvokeAsync(IProtectedContext context)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			context.InvokeAsync(command);
			return favorites;
		}

		/// <summary>
		///     Invokes an instance of the LoadFavoriteItems command
		///     and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		public static DataContainerReference InvokeAndWait(IProtectedContext context)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			context.InvokeAsync(invocation, command).Wait();
			return favorites.Get();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     LoadFavoriteItems command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="progressMonitor">The <see
		///     cref="IProgressMonitor"/> to monitor progress of
		///     this execution.</param>
		public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			context.InvokeAsync(progressMonitor, command);
			return favorites;
		}

		/// <summary>
		///     Invokes an instance of the LoadFavoriteItems command
		///     and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="progressMonitor">The <see
		///     cref="IProgressMonitor"/> to monitor progress of
		///     this execution.</param>
		public static DataContainerReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			invocation.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invocation, command).Wait();
			return favorites.Get();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     LoadFavoriteItems command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			context.InvokeAsync(invokeConfiguration, command);
			return favorites;
		}

		/// <summary>
		///     Invokes an instance of the LoadFavoriteItems command
		///     and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="context">The <see cref="IProtectedContext"/> in
		///     which the command will execute.</param>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return favorites.Get();
		}
		
		// CurrentContext overloads
		
		/// <summary>
		///     Asynchronously invokes an instance of the
		///     LoadFavoriteItems command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		public static Output<DataContainerReference> InvokeAsync()
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return favorites;
		}

		/// <summary>
		///     Invokes an instance of the LoadFavoriteItems command
		///     and waits for the execution to finish.
		///
		/// </summary>
		public static DataContainerReference InvokeAndWait()
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			InvokeConfiguration invocation = new InvokeConfiguration();
			invocation.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invocation, command).Wait();
			return favorites.Get();
		}

		/// <summary>
		///     Asynchronously invokes an instance of the
		///     LoadFavoriteItems command.
		///
		/// </summary>
		/// <remarks>This command belongs to: Engineering Data.Engineering
		/// Data</remarks>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		public static Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return favorites;
		}

		/// <summary>
		///     Invokes an instance of the LoadFavoriteItems command
		///     and waits for the execution to finish.
		///
		/// </summary>
		/// <param name="invokeConfiguration">The <see
		///     cref="InvokeConfiguration"/> describing how the
		///     command should be executed.</param>
		public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			LoadFavoriteItems command = new LoadFavoriteItems(); 
			Output<DataContainerReference> favorites = new Output<DataContainerReference>(); 
			command.SetFavorites(favorites);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return favorites.Get();
		}

		public static LoadFavoriteItems Create()
		{
			return new LoadFavoriteItems();
		}
		
		/// <summary>
		/// Sets the Favorites output parameter for this instance of the
		/// command, which defines the output of this execution of the
		/// command.
		/// </summary>
		/// <para>The favorite items container.</para>
		public LoadFavoriteItems SetFavorites(Output<DataContainerReference> new_Favorites)
		{
			this.Favorites = new_Favorites;
			_arguments_.Add("Favorites");

			return this;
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
			if(paramName.Length == 0) { return
"<summary>\r\n" +
"   <para>Populates the favorite items container with the user's favorite items.</para>\r\n" +
"   <para>Returns the favorite items container.</para>\r\n" +
" </summary>\r\n" +
" <example>\r\n" +
"   <para>The following example creates a new Engineering Data system and queries the default material, Structural Steel.</para>\r\n" +
"   <code>\r\n" +
"     template = GetTemplate(TemplateName=\"EngData\")\r\n" +
"     system = template.CreateSystem(Position=\"Default\")\r\n" +
"     <para>\r\n" +
"     favoritesContainer = EngData.LoadFavoriteItems()\r\n" +
"     structuralSteel = favoritesContainer.GetMaterial(Name=\"Structural Steel\")\r\n" +
"     </para>\r\n" +
"   </code>\r\n" +
" </example>"; }
			switch(paramName)
			{
				case "Favorites" : return
@"<para>The favorite items container.</para>";
				default: return null;
			}
		}

		#endregion
		#endregion
	}
}
