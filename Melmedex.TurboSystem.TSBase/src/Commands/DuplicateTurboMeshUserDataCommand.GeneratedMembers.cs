namespace Melmedex.TurboSystem.TSBase.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Command class used to duplicate TurboMesh user data to implement shared cells.
    /// </summary>
    public partial class DuplicateTurboMeshUserDataCommand : ICommand {
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            return context.InvokeAsync(command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            return context.InvokeAsync(progressMonitor, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            // Call the Method from the context.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateTurboMeshUserDataCommand Create() {
            return new DuplicateTurboMeshUserDataCommand();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateTurboMeshUserDataCommand Create(DataContainerReference Container, DataContainerReference SourceContainer) {
            DuplicateTurboMeshUserDataCommand command = new DuplicateTurboMeshUserDataCommand();
            command.SetContainer(Container);
            command.SetSourceContainer(SourceContainer);
            return command;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateTurboMeshUserDataCommand SetContainer(DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateTurboMeshUserDataCommand SetSourceContainer(DataContainerReference new_SourceContainer) {
            SourceContainer = new_SourceContainer;
            _arguments_.Add("SourceContainer");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            // Call the Method from the context.
            context.InvokeAsync(this).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            // Call the Method from the context.
            return context.InvokeAsync(this);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            // Call the Method from the context.
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            // Call the Method from the context.
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n Command class used to duplicate TurboMesh user data to implement shared cells.\r\n </summary>";
            }
            return null;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
