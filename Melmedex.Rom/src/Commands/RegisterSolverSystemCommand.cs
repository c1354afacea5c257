using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;
using Melmedex.Rom.DataContainers;
using Melmedex.Rom.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// This command must be called by a solver addin to register a new system able to produce ROM snapshots and meshes.
    /// </summary>
    [Command]
    public class RegisterSolverSystemCommand : ICommand
    {

        /// <summary>
        /// The ROM Setup DataObject of this system.
        /// In all further exchange, the unique string ID of the container of this object will be used for identifying
        /// the solver system and will be simply refered as "SolverSystemId".
        /// This unique string ID can be retrieved using the framework query
        /// Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery
        /// or the method context.Project.GetUniqueSystemDirectoryName.
        /// </summary>
        [Parameter]
        public DataReference Setup;



        //!!!Start of User Code BlockisInconsistent=False
        public void Execute(IFullContext context)
        {
            if ((object)Setup == null)
            {
                throw new ArgumentNullException("Setup");
            }
            var solverSystemId = context.Project.GetUniqueSystemDirectoryName(Setup.Container);
            if (string.IsNullOrWhiteSpace(solverSystemId))
            {
                throw new ArgumentException("When registering a system, the transmitted setup data object must be part of a container with an unique system directory name.", "Setup");
            }
            if (Setup.Type != "ROMSetup")
            {
                throw new ArgumentException("When registering a system, the setup data object must be an instance of SetupDataObject", "Setup");
            }
            if (SolverSystemHandlerDataObject.GetSolverSystemHandler(context, solverSystemId) != null)
            {
                throw new Exception(Message.Format("The system {0} has already been registered.", solverSystemId));
            }
            var registrationContainer = RegistrationContainer.GetInstanceOrCreate(context);
            using (((IWriteLockContainer)context).ContainerWriteLock(registrationContainer.ContainerReference))
            {
                new SolverSystemHandlerDataObject(context, registrationContainer, Setup);
            }
            var message = Message.Format("The system {0} has been registered as a ROM producer.", solverSystemId);
            Session.PublishMessage(context, MessageType.Information, "ROMProducerRegistered", "ROM", message, null);
        }
        //!!!End of User Code


        #region Command Invoke
        /// <summary>
        /// Invokes a command asynchronously without progress monitoring.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>IProtectedContext.InvokeAsync( DataReference Setup) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            return context.InvokeAsync(cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously without progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync( DataReference Setup).Wait(); </code>
        /// Usage 2: <code> RegisterSolverSystemCommand.InvokeAndWait(IProtectedContext context, DataReference Setup) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously with progress monitoring.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code> IProtectedContext.InvokeAsync(IProgressMonitor progressMonitor,  DataReference Setup) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync(IProgressMonitor progressMonitor,  DataReference Setup).Wait(); </code>
        /// Usage 2: <code> RegisterSolverSystemCommand.InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Setup) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously with the specified invoke configuration.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>IProtectedContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  DataReference Setup) ; </code>
        /// 
        /// Use the InvokeConfiguration.Clone() method to create a new invocation configuration from an
        /// existing one.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with the specified invoke configuration.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  DataReference Setup).Wait(); </code>
        /// Usage 2: <code> RegisterSolverSystemCommand.InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Setup) ; </code>
        /// 
        /// The InvokeConfiguration object used for the command is cloned, so your InvokeConfiguration
        /// is left unchanged.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously without progress monitoring.
        /// </summary>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>CurrentContext.AsCommandContext.InvokeAsync( DataReference Setup) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously without progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>RegisterSolverSystemCommand.InvokeAndWait( DataReference Setup); </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously with the specified invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>CurrentContext.AsCommandContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  DataReference Setup) ; </code>
        /// 
        /// Use the InvokeConfiguration.Clone() method to create a new invocation configuration from an
        /// existing one.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with the specified invoke configuration.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        /// <remarks>
        /// Usage: <code>RegisterSolverSystemCommand.InvokeAndWait(InvokeConfiguration invokeConfiguration,  DataReference Setup) ; </code>
        /// 
        /// The InvokeConfiguration object used for the command is cloned, so your InvokeConfiguration
        /// is left unchanged.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Setup)
        {
            var cmd = new RegisterSolverSystemCommand();
            cmd.SetSetup(Setup);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        #endregion


        /// <summary>
        /// Creates a new command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RegisterSolverSystemCommand Create()
        {
            return new RegisterSolverSystemCommand();
        }

        /// <summary>
        /// Creates a new command, specifying all the parameters.
        /// </summary>
        /// <param name="Setup">The ROM Setup DataObject of this system.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RegisterSolverSystemCommand Create(DataReference Setup)
        {
            RegisterSolverSystemCommand command = new RegisterSolverSystemCommand();
            command.SetSetup(Setup);
            return command;
        }

        #region Parameters setters
        /// <summary>
        /// Sets the 'Setup' parameter.
        /// </summary>
        /// <param name="new_Setup">The ROM Setup DataObject of this system.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RegisterSolverSystemCommand SetSetup(DataReference new_Setup)
        {
            this.Setup = new_Setup;
            this._arguments_.Add("Setup");
            return this;
        }
        #endregion

        #region Invokation methods
        
        /// <summary>
        /// Invokes this command synchronously.
        /// </summary>
        /// <param name="context">The command context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        /// <summary>
        /// Invokes this command asynchronously.
        /// </summary>
        /// <param name="context">The command context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        /// <summary>
        /// Invokes this command synchronously with the specified progress monitor.
        /// </summary>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="context">The command context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        /// <summary>
        /// Invokes this command asynchronously with the specified progress monitor.
        /// </summary>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="context">The command context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Command member
        
        /// <summary>
        /// Gets or sets the command's specified arguments.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Gets the parameters documentation.
        /// </summary>
        /// <param name="paramName">The name of the parameter.</param>
        /// <returns>
        /// If <paramref name="paramName"/> is an empty string, documentation for the command. Otherwise, documentation for the specified parameter.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n" +
                       " This command must be called by a solver addin to register a new system able to produce ROM snapshots and meshes.\r\n" +
                       " </summary>";
            if (paramName == "Setup")
                return "The ROM Setup DataObject of this system.\r\n" +
                       " In all further exchange, the unique string ID of the container of this object will be used for identifying\r\n" +
                       " the solver system and will be simply refered as \"SolverSystemId\".\r\n" +
                       " This unique string ID can be retrieved using the framework query\r\n" +
                       " Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery\r\n" +
                       " or the method context.Project.GetUniqueSystemDirectoryName.";
            return null;
        }

        #endregion
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
    }
}
