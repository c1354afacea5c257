using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using DM = Melmedex.Core.DataModel;
using Prj = Melmedex.Core.DataModel.ProjectSystem;
using EDAutomation = Melmedex.Core.Commands;
using EDCore = Melmedex.EngineeringData.Core;
using EDState = Melmedex.EngineeringData.State;
using EDData = Melmedex.EngineeringData.DataModel;
using EDLib = Melmedex.EngineeringData.Library;

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    /// <summary>
    /// Operation adds a material to a mixture.
    /// </summary>
    [CommandAttribute("AddMaterial", Exposure = Core.DataSpecs.ExposureLevel.Public)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Mixture", "AddMaterial")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "Mixture", "AddMaterial")]
    public class AddMaterial : ICommand
    {
        #region parameter declarations

        /// <summary> Mixture that the material will be added to </summary>
        [Parameter]
        public DataReference Mixture;

        /// <summary> 
        /// <para> The material reference to be added to the mixture.</para>
        /// </summary>
        [Parameter]
        public DataReference Material;

        #endregion parameter declarations

        #region executor implementation
        /// <summary>
        /// Adds a material to a mixture.
        /// </summary>
        /// <param name="context">The interface providing FULL and PROTECTED context to the current environment.</param>
        public void Execute(Core.Commands.IFullContext context)
        {
            if (Material == null)
                throw new ArgumentNullException();

            Melmedex.EngineeringData.Material.IMaterial material;

            using (var lockM = LockingHelper.ContainerWriteLockAndGC(context, Mixture.Container))
            {
                material = context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterial>(Material);
                if (material == null)
                {
                    throw new ArgumentException("AddMaterial is expecting the Material to be a DataReference to an object implementing IMaterial");
                }
            }

            using (var lock1 = LockingHelper.ContainerWriteLockAndGC(context, Mixture.Container))
            {
                var mixture = context.Project.TryBind<Melmedex.EngineeringData.Mixture.IMixture>(Mixture);
                if (mixture == null)
                {
                    throw new ArgumentException("AddMaterial is expecting a DataReference to an object implementing IMixture");
                }

                mixture.Add(material);
            }
        }

        #endregion executor implementation

        #region intellisense wrappers

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(command);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            context.InvokeAsync(ic, command).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            ic.ProgressMonitor = progressMonitor;
            context.InvokeAsync(ic, command).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            InvokeConfiguration ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(ic, command).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion intellisense wrappers

        #region command instance creation helpers
        /// <summary>
        /// Creates a new instance of this command with all default values.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddMaterial Create()
        {
            return new AddMaterial();
        }

        /// <summary>
        /// Creates a new instance of this command with all provided arguments specified.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddMaterial Create(DataReference Mixture, DataReference Material)
        {
            AddMaterial command = new AddMaterial();
            command.SetMixture(Mixture);
            command.SetMaterial(Material);
            return command;
        }
        #endregion command instance creation helpers

        #region setter methods
        /// <summary> Mixture that the material will be added to </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddMaterial SetMixture(Core.DataModel.DataReference new_Mixture)
        {
            this.Mixture = new_Mixture;
            _arguments_.Add( "Mixture");
            return this;
        }

        /// <summary> 
        /// <para> The material reference to be added to the mixture.</para>
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddMaterial SetMaterial(Core.DataModel.DataReference new_Material)
        {
            this.Material = new_Material;
            _arguments_.Add( "Material");
            return this;
        }
        #endregion setter methods

        #region convenience methods

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>Executes a synchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>Starts an asynchronous command.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion convenience methods

        #region argument status

        /// <summary>Sets or gets an enumerable containing the names of
        /// parameters that have been explicitly specified in the command arguments list.</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        #endregion argument status

        #region documentation provider
        /// <summary> Retrieves the documentation for this command.
        /// An empty string for the paramName parameter returns the
        /// documentation for the command itself.</summary>
        /// <param name="paramName">The name of the parameter to retrieve documentation for,
        /// </param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            
            if (paramName.Length == 0)
            {
                return @"<summary>
 Adds a new mixture to the container.
 </summary>";
            }
            
            if (paramName == "Mixture")
            {
                return @"Mixture that the material will be added to";
            }
            
            if (paramName == "Material")
            {
                return @"<para> The material reference to be added to the mixture.</para>";
            }
            
            return null;
        }
        #endregion documentation provider

        ///<summary>Initializes a new instance of the <see cref="AddMaterial"/> class.</summary>
        public AddMaterial()
        {
        }

        /// <summary>Indicates whether the command instance has processed its argument list</summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddMaterialInvoker
    {
        /// <summary>
        /// Invokes the "AddMaterial" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object in which to add the material</param>
        /// <param name="Material">material object of material to add</param>
        /// <returns>An instance of CommandAsyncResult that can be used to track progress and task completion.</returns>
        public static EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture, Core.DataModel.DataReference Material)
        {
            AddMaterialInvoker invoker = new AddMaterialInvoker();
            invoker.SetMixture(Mixture);
            invoker.SetMaterial(Material);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the "AddMaterial" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Mixture">mixture object in which to add the material</param>
        /// <param name="Material">material object of material to add</param>
        public static void InvokeAndWait(EDAutomation.IProtectedContext context, Core.DataModel.DataReference Mixture, Core.DataModel.DataReference Material)
        {
            AddMaterialInvoker invoker = new AddMaterialInvoker();
            invoker.SetMixture(Mixture);
            invoker.SetMaterial(Material);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AddMaterialInvoker Create()
        {
            return new AddMaterialInvoker();
        }

        public AddMaterialInvoker SetMixture(Core.DataModel.DataReference Mixture)
        {
            _args["Mixture"] = Mixture;
            return this;
        }

        public AddMaterialInvoker SetMaterial(Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IProtectedContext context)
        {
            context.InvokeAsync(AddMaterialInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "AddMaterial";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddMaterialEntityReader
    {
        public const String TypeString = "AddMaterial";

        public AddMaterialEntityReader(Core.DataModel.DataReference entityReference, Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("entityReference", "Expected entity of type AddMaterial, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }

        protected readonly Core.DataModel.DataReference _entity;
        private readonly Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
