using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;

using Melmedex.ParameterManager.Commands;


namespace Melmedex.TurboSystem.TSBase.Commands {
    [Command("CreateDP", Namespace="Turbo")]
    public class CreateDPCommand : ICommand {
        /// <description>Indicates that the newly created design point will be exported.</description>
        [Parameter(IsOptional = true, Default = false)]
        public bool Exported;
        /// <description>Indicates that the newly created design point will be retained.</description>
        [Parameter(IsOptional = true, Default = false)]
        public bool Retained;
        /// <description>A DataReference to the new design point entity.</description>
        [Parameter(IsReturnValue = true, Default = null)]
        public Output<DataReference> CreatedEntity;
    
        public void Execute(IFullContext context) {
            if (UI.UIManager.IsRunningInteractively) {
                try {
                    UI.UIManager.Instance.InvokeOperation("MakeDP", () => MakeDP(context), false);
                }
                catch (FrameworkBusyException) {
                    System.Threading.Thread.Sleep(100);
                    this.Execute(context);
                }
            }
            else {
                this.MakeDP(context);
            }
        }
        
        private void MakeDP(IFullContext context) {
            CreatedEntity.Set(CreateDesignPointCommand.InvokeAndWait(context, Exported, Retained));
        }
        



        #region Generated Code
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;




        #region Execution

        /// <summary>
        ///  Retrieves the commands result
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            context.InvokeAsync(_template);
            return _returnVar;
        }
        /// <summary>
        ///  Invokes the commands and waits for it's return value
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            InvokeConfiguration _configuration = new InvokeConfiguration();
            _configuration.WillBeWaitedFor = true;
            context.InvokeAsync(_configuration, _template).Wait();
            return _returnVar.Get();
        }
        /// <summary>
        ///  Retrieves the commands result
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="progressMonitor">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            context.InvokeAsync(progressMonitor, _template);
            return _returnVar;
        }
        /// <summary>
        ///  Invokes the commands and waits for it's return value
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="progressMonitor">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            InvokeConfiguration _configuration = new InvokeConfiguration();
            _configuration.WillBeWaitedFor = true;
            _configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_configuration, _template).Wait();
            return _returnVar.Get();
        }
        /// <summary>
        ///  Retrieves the commands result
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="invokeConfiguration">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            context.InvokeAsync(invokeConfiguration, _template);
            return _returnVar;
        }
        /// <summary>
        ///  Invokes the commands and waits for it's return value
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <param name="invokeConfiguration">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _template).Wait();
            return _returnVar.Get();
        }
        /// <summary>
        ///  Retrieves the commands result
        /// </summary>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            CurrentContext.AsCommandContext.InvokeAsync(_template);
            return _returnVar;
        }
        /// <summary>
        ///  Invokes the commands and waits for it's return value
        /// </summary>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            InvokeConfiguration _configuration = new InvokeConfiguration();
            _configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_configuration, _template).Wait();
            return _returnVar.Get();
        }
        /// <summary>
        ///  Retrieves the commands result
        /// </summary>
        /// <param name="invokeConfiguration">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _template);
            return _returnVar;
        }
        /// <summary>
        ///  Invokes the commands and waits for it's return value
        /// </summary>
        /// <param name="invokeConfiguration">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _template).Wait();
            return _returnVar.Get();
        }

        #endregion

        #region Factories

        /// <summary>
        ///  Instantiate a new command object to use it as a template
        /// </summary>
        /// <returns>A new CreateDPCommand object</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDPCommand Create() {
            return new CreateDPCommand();
        }
        /// <summary>
        ///  Instantiate a new command object to use it as a template
        /// </summary>
        /// <param name="Exported">Indicates that the newly created design point will be exported.</param>
        /// <param name="Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>A new CreateDPCommand object with the specified values</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDPCommand Create(bool Exported, bool Retained) {
            CreateDPCommand _template = new CreateDPCommand();
            _template.SetExported(Exported);
            _template.SetRetained(Retained);
            Output<DataReference> _returnVar = new Output<DataReference>();
            _template.SetCreatedEntity(_returnVar);
            return _template;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        ///  Sets the value for Exported without invoking the command
        /// </summary>
        /// <param name="new_Exported">Indicates that the newly created design point will be exported.</param>
        /// <returns>This using object for call chaining</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDPCommand SetExported(bool new_Exported) {
            Exported = new_Exported;
            _arguments_.Add("Exported");
            return this;
        }
        /// <summary>
        ///  Sets the value for Retained without invoking the command
        /// </summary>
        /// <param name="new_Retained">Indicates that the newly created design point will be retained.</param>
        /// <returns>This using object for call chaining</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDPCommand SetRetained(bool new_Retained) {
            Retained = new_Retained;
            _arguments_.Add("Retained");
            return this;
        }
        /// <summary>
        ///  Sets the value for CreatedEntity without invoking the command
        /// </summary>
        /// <param name="new_CreatedEntity">A DataReference to the new design point entity.</param>
        /// <returns>This using object for call chaining</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDPCommand SetCreatedEntity(Output<DataReference> new_CreatedEntity) {
            CreatedEntity = new_CreatedEntity;
            _arguments_.Add("CreatedEntity");
            return this;
        }

        #endregion




        #region Wrapper Methods

        /// <summary>
        ///  Invokes this command object and waits for its return value
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context) {
            if ((object)CreatedEntity == null) {
                SetCreatedEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return CreatedEntity.Get();
        }
        /// <summary>
        ///  Invokes this command object without waiting for its return value
        /// </summary>
        /// <param name="context">Current Excecution Context</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context) {
            if ((object)CreatedEntity == null) {
                SetCreatedEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return CreatedEntity;
        }
        /// <summary>
        ///  Invokes this command object and waits for its return value
        /// </summary>
        /// <param name="progressMonitor">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="context">Current Excecution Context</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            if ((object)CreatedEntity == null) {
                SetCreatedEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedEntity.Get();
        }
        /// <summary>
        ///  Invokes this command object without waiting for its return value
        /// </summary>
        /// <param name="progressMonitor">Callback interface used by long-running commands to report progress and accept cancellation</param>
        /// <param name="context">Current Excecution Context</param>
        /// <returns>A DataReference to the new design point entity.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            if ((object)CreatedEntity == null) {
                SetCreatedEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return CreatedEntity;
        }

        /// <summary>
        ///  Gets or sets the values of the arguments passed in. This is only set if this command object was produced by a call to theFramework.
        /// </summary>
        /// <value>List of the names of the arguments that were passed in</value>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        #endregion

        #region Documentation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) return "<summary>\r\n     <para>\r\n     This command class creates a new design point, ensuring the Parameter Manager GUI is updated correctly\r\n     </para>\r\n </summary>";
            if (paramName == "Exported") return @"Indicates that the newly created design point will be exported.";
            if (paramName == "Retained") return @"Indicates that the newly created design point will be retained.";
            if (paramName == "CreatedEntity") return @"A DataReference to the new design point entity.";
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }

        #endregion

        #endregion
    }
}
