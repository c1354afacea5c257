using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// Outer definition for  UnlinkMaterialFromSource
	/// </summary>
	[Command("UnlinkMaterialFromSource", Exposure = ExposureLevel.Visible)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data","Material","Unlink")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library","Material", "Unlink")]
	public class UnlinkMaterialFromSource : ICommand, IUndoRedo
	{
		#region Commmand documentation & Parameters
		/// <summary>
		/// The material to unlink from it's source.
		/// </summary>
		[Parameter]
		public DataReference Material; 

		#endregion
		
		#region  Command Details - REQUIRED

		private DataReference undoMaterial;
		private string undoSourceName;
		private string undoNameInSource;

		public void Execute(IFullContext context)
		{
			if (!Addin.hasInitialized)
			{
				return;
			}
			undoSourceName = GetEntityPropertyQuery.InvokeAndWait(context, Material, "Source") as string;
			undoNameInSource = GetEntityPropertyQuery.InvokeAndWait(context, Material, "NameInSource") as string;
			undoMaterial = Material;
			using (LockHelper.ContainerWriteLock(context, Material.Container))
			{
				DoUnlinkFromSource(context, Material);
			}
		}
		internal static void DoUnlinkFromSource(IFullContext context, DataReference materialRef)
		{
			var material = Util.TryBind<IMaterial>(context, materialRef);

			if (material == null)
			{
				throw new System.ArgumentNullException();
			}
			material.UniqueSource(context, string.Empty);
			material.NameInSource = string.Empty;
		}
		
		public void Redo(IFullContext context)
		{
			using (LockHelper.ContainerWriteLock(context, Material.Container))
			{
				DoUnlinkFromSource(context, Material);
			}
		}

		public void Undo(IFullContext context)
		{
			using (LockHelper.ContainerWriteLock(context, undoMaterial.Container))
			{
				var material = Util.TryBind<IMaterial>(context, undoMaterial);

				if (material == null)
				{
					throw new System.ArgumentNullException();
				}
				material.UniqueSource(context, undoSourceName);
				material.NameInSource = undoNameInSource;
			}
		}
		#endregion

		#region  Invocation helpers

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Material)
		{
			UnlinkMaterialFromSource command = Create(Material);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static UnlinkMaterialFromSource Create()
		{
			return new UnlinkMaterialFromSource();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static UnlinkMaterialFromSource Create(DataReference Material)
		{
			UnlinkMaterialFromSource command = new UnlinkMaterialFromSource();
			command.SetMaterial(Material);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public UnlinkMaterialFromSource SetMaterial(DataReference new_Material)
		{
			Material = new_Material;
			_arguments_.Add("Material");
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
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n <para>Unlinks a material from its underlying source.  Once this occurs, the material can no longer be restored to its\r\n original state and the material will no longer have a source.</para>\r\n </summary>";
			}
			if (paramName == "Material")
			{
				return "<para>The material to unlink from it's source.</para>";
			}
			return null;
		}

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
