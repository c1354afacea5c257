using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.State;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Removes a material from a mixture.
    /// </summary>
    [Command("RemoveMaterial", Exposure = ExposureLevel.Protected)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Mixture", "RemoveMaterial")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Mixture", "RemoveMaterial")]

    public class RemoveMaterial : ICommand
    {
        [Parameter]
        public DataReference Mixture;
        /// <para> The material reference to be removed from the mixture.</para>
        [Parameter]
        public DataReference Material;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveMaterial SetMixture(DataReference new_Mixture)
        {
            this.Mixture = new_Mixture;
            _arguments_.Add("Mixture");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveMaterial SetMaterial(DataReference new_Material)
        {
            this.Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }
        
        public void Execute(IFullContext context)
        {
            if (Material == null)
            {
                throw new ArgumentNullException();
            }
            IMaterial mat;
            using (LockingHelper.ContainerWriteLockAndGC(context, Mixture.Container))
            {
                mat = context.Project.TryBind<IMaterial>(Material);
                if (mat == null)
                    throw new ArgumentException("AddMaterial is expecting the Material to be a DataReference to an object implementing IMaterial");
            }
            using (LockingHelper.ContainerWriteLockAndGC(context, Mixture.Container))
            {
                IMixture myMixture = context.Project.TryBind<IMixture>(Mixture);
                if (myMixture == null)
                    throw new ArgumentException("RemoveMaterial is expecting a DataReference to an object implementing IMixture");
                myMixture.Remove(mat);
            }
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
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(progressMonitor, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveMaterial Create()
        {
            return new RemoveMaterial();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveMaterial Create(DataReference Mixture, DataReference Material)
        {
            var command = new RemoveMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return command;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Adds a new mixture to the container.\r\n </summary>";
            }
            if (paramName == "Mixture")
            {
                return "Mixture that the material will be removed from";
            }
            if (paramName == "Material")
            {
                return "<para> The material reference to be removed from the mixture.</para>";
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

    }
}

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Read input parameters and properties for type RemoveMaterial.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveMaterialEntityReader
  {
    public const string TypeString = "RemoveMaterial";

    protected readonly DataReference _entity;

    private readonly IReadDataModel _project;

    public RemoveMaterialEntityReader(DataReference entityReference, IReadDataModel project)
    {
      if (entityReference.Type != TypeString) throw new ArgumentException("entityReference", "Expected entity of type " + TypeString + ", got " + entityReference.DataIdentifier);

      _entity = entityReference;
      _project = project;
    }
  }

  /// <summary>
  /// Read and write input parameters and properties for type RemoveMaterial.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveMaterialEntityWriter : RemoveMaterialEntityReader
  {
    private readonly Project _project;

    public RemoveMaterialEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
    {
      _project = project;
    }
  }
}
