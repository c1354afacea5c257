using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
	using Melmedex.Core.DataModel.DataObjects;
	using System.CodeDom.Compiler;
	using System.Linq;

	[Command("CreateMixture", Exposure = ExposureLevel.Batch)]
	[DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "CreateMixture")]
	[DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "CreateMixture")]
	public class CreateMixture : ICommand
	{
		#region Arguments
		[Parameter]
		public DataContainerReference EngDataContainer;
		[Parameter]
		public string Name;
		[Parameter(IsOptional = true)]
		public DataReferenceSet MaterialList;
		[Parameter(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "mix")]
		public Output<DataReference> createdMixture;
		#endregion

		private DataReference undoMixtureRef = null;

		#region Services
		public void Execute(IFullContext context)
		{
			if (!Addin.hasInitialized)
			{
				return;
			}

			EDContainer EDContainer = Util.GetEDContainer(context.Project, EngDataContainer, false);
			if (EDContainer == null)
			{
				return;
			}

			using (LockHelper.ContainerWriteLock(context, EDContainer.ContainerReference))
			{
				undoMixtureRef = DoCreateMixture(context, EngDataContainer, Name, MaterialList);

				if (createdMixture != null)
				{
					createdMixture.Set(undoMixtureRef);
				}
			}
		}

		internal static DataReference DoCreateMixture(IFullContext context, DataContainerReference containerRef, string mixtureName, DataReferenceSet drMaterialColl)
		{
			EDContainer EDContainer = Util.GetEDContainer(context.Project, containerRef, false);

			bool alreadyExists = false;
			foreach (MixtureDataObject dObject in EDContainer.GetDataObjectsByType<MixtureDataObject>())
			{
				if (dObject.AdaptedObject.DisplayName == mixtureName)
				{
					alreadyExists = true;
					break;
				}
			}

			if (alreadyExists)
			{
				throw new System.ArgumentException(Locale.DuplicateMaterial(mixtureName));
			}

			IMixture mixture = new Mixture.MixtureClass();
			if (mixture == null)
			{
				throw new System.Exception(Locale.FailToCreateNewMaterial);
			}

			int matCount = (drMaterialColl == null ? 0 : drMaterialColl.Count);
			for(int i = 0; i < matCount; i++)
            {
				IMaterial mat = context.Project.TryBind<IMaterial>(drMaterialColl[i]);
				if (mat != null)
                {
					mixture.Add(mat);
                }
            }

			mixture.DisplayName = mixtureName;
			mixture.NameInSource = mixtureName;
			MixtureDataObject matDataObj = new MixtureDataObject(mixture, EDContainer);

			return matDataObj.GetDataReference();
		}

		#endregion

		#region Services - Generated
		/// <summary>
		/// This is the asynchronous version of <see cref="CreateMixture" />, which starts executing the 
		/// service, and then returns immediately. <see cref="CreateMixture" /> will execute in a background
		/// thread, and may not finished when <see cref="InvokeAsync(Melmedex.Core.Commands.IProtectedContext,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference,System.String,Melmedex.Core.DataModel.DataReferenceSet)" />
		/// returns.
		/// </summary>
		///  <param name="context">Protected context used to invoke the service</param>
		/// <param name="EngDataContainer">Container where to add the new mixture </param>
		/// <param name="Name">The name to be used for this mixture. </param>
		/// <param name="MaterialList"><para> The collection of materials that will be added to the mixture.</para> </param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			context.InvokeAsync(runner);
			return output;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, runner).Wait();
			return output.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			context.InvokeAsync(progressMonitor, runner);
			return output;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, runner).Wait();
			return output.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			context.InvokeAsync(invokeConfiguration, runner);
			return output;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, runner).Wait();
			return output.Get();
		}
		/// <summary>
		/// This is the asynchronous version of <see cref="CreateMixture" />, which starts executing the 
		/// service, and then returns immediately. <see cref="CreateMixture" /> will execute in a background
		/// thread, and may not finished when <see cref="InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference,System.String,Melmedex.Core.DataModel.DataReferenceSet)" />
		/// returns.
		/// </summary>
		/// <param name="EngDataContainer">Container where to add the new mixture </param>
		/// <param name="Name">The name to be used for this mixture. </param>
		/// <param name="MaterialList"><para> The collection of materials that will be added to the mixture.</para> </param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync( DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();
			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			CurrentContext.AsCommandContext.InvokeAsync(runner);
			return output;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait( DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, runner).Wait();
			return output.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();
			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, runner);
			return output;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();

			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var output = new Output<DataReference>();
			runner.SetcreatedMixture( output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, runner).Wait();
			return output.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateMixture Create()
		{
			return new CreateMixture();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateMixture Create(DataContainerReference EngDataContainer, string Name)
		{
			var runner = new CreateMixture();
			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			return runner;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateMixture Create(DataContainerReference EngDataContainer, string Name, DataReferenceSet MaterialList)
		{
			var runner = new CreateMixture();
			runner.SetEngDataContainer( EngDataContainer);
			runner.SetName( Name);
			runner.SetMaterialList( MaterialList);
			var createdMixture = new Output<DataReference>();
			runner.SetcreatedMixture( createdMixture);
			return runner;
		}

		#endregion
		#region Service accessors - Generated
		/// <summary>
		///  Container where to add the new mixture 
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateMixture SetEngDataContainer(DataContainerReference new_EngDataContainer)
		{
			this.EngDataContainer = new_EngDataContainer;
			_arguments_.Add("EngDataContainer");
			return this;
		}

		/// <summary>
		///  The name to be used for this mixture. 
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateMixture SetName(string new_Name)
		{
			this.Name = new_Name;
			_arguments_.Add("Name");
			return this;
		}

		/// <summary>
		/// <para> The collection of materials that will be added to the mixture.</para> 
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateMixture SetMaterialList(DataReferenceSet new_MaterialList)
		{
			this.MaterialList = new_MaterialList;
			_arguments_.Add("MaterialList");
			return this;
		}

		/// <summary>
		///  The material data reference of the new material. 
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateMixture SetcreatedMixture(Output<DataReference> new_createdMixture)
		{
			this.createdMixture = new_createdMixture;
			_arguments_.Add("createdMixture");
			return this;
		}
		#endregion
		#region Execution helpers - Generated

		/// <summary>
		/// This method allows synchronous execution (so the calling thread remains blocked until 
		/// the <see cref="CreateMixture" /> finishes executing).
		///
		/// The method returns the output arguments:
		///
		/// <LIST type="bullet">
		///  <item> The material data reference of the new material. </item>
		/// </LIST>
		///
		/// </summary>
		/// <returns>
		/// Output: The material data reference of the new material. 
		/// </returns>
		/// <param name="context">The current protected context</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context)
		{
			if (createdMixture == null) SetcreatedMixture(new Output<DataReference>());
			context.InvokeAsync(this).Wait();
			return createdMixture.Get();
		}
		/// <summary>
		/// This method allows asynchronous execution (so the calling thread remains unblocked and
		/// continues executing, while the  <see cref="CreateMixture" /> is executed in the background).
		///
		/// The method returns the output arguments wrapped in an object that will allow the caller 
		/// to check the status of the execution and obtain the returned values (once the execution 
		/// finishes).
		///
		/// The ouput arguments are:
		///
		/// <LIST type="bullet">
		///  <item> The material data reference of the new material. </item>
		/// </LIST>
		/// </summary>
		/// <param name="context">The current protected context</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (createdMixture == null) SetcreatedMixture(new Output<DataReference>());
			context.InvokeAsync(this);
			return createdMixture;
		}



		/// <summary>
		/// This method allows synchronous execution (so the calling thread remains blocked until 
		/// the <see cref="CreateMixture" /> finishes executing).
		///
		/// The method returns the output arguments:
		///
		/// <LIST type="bullet">
		///  <item> The material data reference of the new material. </item>
		/// </LIST>
		///
		/// </summary>
		/// <returns>
		/// Output: The material data reference of the new material. 
		/// </returns>
		/// <param name="context">The current protected context</param>
		/// <param name="progressMonitor">A progress monitor used to display the progress of the 
		/// command.<seealso cref="System.IProgress{double}"/></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (createdMixture == null) SetcreatedMixture(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return createdMixture.Get();
		}
		/// <summary>
		/// This method allows asynchronous execution (so the calling thread remains unblocked and
		/// continues executing, while the  <see cref="CreateMixture" /> is executed in the background).
		///
		/// The method returns the output arguments wrapped in an object that will allow the caller 
		/// to check the status of the execution and obtain the returned values (once the execution 
		/// finishes).
		///
		/// The ouput arguments are:
		///
		/// <LIST type="bullet">
		///  <item> The material data reference of the new material. </item>
		/// </LIST>
		/// </summary>
		/// <param name="context">The current protected context</param>
		/// <param name="progressMonitor">A progress monitor used to display the progress of the 
		/// command.<seealso cref="System.IProgress{double}"/></param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (createdMixture == null) SetcreatedMixture(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this);
			return createdMixture;
		}
		#endregion
		#region ICommand implementation - Generated
		/// <summary>
		/// Gets or sets the arguments given to this provider
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_ = null;
		/// <summary>
		/// Gets the list of arguments that have been passed to the runner (for optional
		/// arguments, this list will tell if they have been actually passed).
		///
		/// For ICommands, this helps to distinguish "explicitly null" from "not passed".
		/// For output parameters, it can be used to avoid the runner to calculate the output
		/// (if it will not be retrieved by the caller)
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return @"<summary>
 Adds a new mixture to the container.
 </summary>";
			if (paramName == @"EngDataContainer")
				return @"Container where to add the new mixture";
			if (paramName == @"Name")
				return @"The name to be used for this mixture.";
			if (paramName == @"MaterialList")
				return @"<para> The collection of materials that will be added to the mixture.</para>";
			if (paramName == @"createdMixture")
				return @"The material data reference of the new material.";
			return null;
		}


		// Internal list to keep track of arguments
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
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

		#endregion
	}
}
