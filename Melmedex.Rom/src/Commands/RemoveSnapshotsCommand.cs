using System;
using System.Linq;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Rom.DataContainers;
using Melmedex.Rom.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core;

namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Remove the snapshots from a producing solver system.
    /// </summary>
    /// <remarks>
    /// The caller must ensure that removing these snapshots won't interfere with
    /// systems using these snapshots for ROM production.
    /// </remarks>
    [Command]
    public class RemoveSnapshotsCommand : ICommand
    {

        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;


        /// <summary>
        /// List of snapshot to remove
        /// </summary>
        [Parameter]
        public IEnumerable<DataReference> Snapshots;



        //!!!Start of User Code BlockisInconsistent=False
        public void Execute(IFullContext context)
        {
            var solverSystemData = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (solverSystemData == null)
            {
                throw new Exception(Message.Format("The system {0} is not registered.", SolverSystemId));
            }
            if (!Snapshots.Any())
                return;
            solverSystemData.SnapshotCache.RemoveSnapshots( context , Snapshots);
        }
        //!!!End of User Code


        #region Command Invoke
        /// <summary>
        /// Invokes a command asynchronously without progress monitoring.
        /// </summary>
        /// <param name="context">TThe command context.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>IProtectedContext.InvokeAsync( string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            return context.InvokeAsync(cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously without progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync( string SolverSystemId,  IEnumerable<DataReference> Snapshots).Wait(); </code>
        /// Usage 2: <code> RemoveSnapshotsCommand.InvokeAndWait(IProtectedContext context, string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously with progress monitoring.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code> IProtectedContext.InvokeAsync(IProgressMonitor progressMonitor,  string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync(IProgressMonitor progressMonitor,  string SolverSystemId,  IEnumerable<DataReference> Snapshots).Wait(); </code>
        /// Usage 2: <code> RemoveSnapshotsCommand.InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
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
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>IProtectedContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// 
        /// Use the InvokeConfiguration.Clone() method to create a new invocation configuration from an
        /// existing one.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with the specified invoke configuration.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage 1: <code> IProtectedContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  string SolverSystemId,  IEnumerable<DataReference> Snapshots).Wait(); </code>
        /// Usage 2: <code> RemoveSnapshotsCommand.InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// 
        /// The InvokeConfiguration object used for the command is slightly altered, so the cloned configuration (see remarks below)
        /// is recommended. This leaves your InvokeConfiguration unchanged.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously without progress monitoring.
        /// </summary>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>CurrentContext.AsProtectedContext.InvokeAsync( string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously without progress monitoring.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>RemoveSnapshotsCommand.InvokeAndWait( string SolverSystemId,  IEnumerable<DataReference> Snapshots); </code>
        /// 
        /// If the command can report progress, a default simple console progress dialog box is displayed.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        /// <summary>
        /// Invokes a command asynchronously with the specified invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>CurrentContext.AsProtectedContext.InvokeAsync(InvokeConfiguration invokeConfiguration,  string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// 
        /// Use the InvokeConfiguration.Clone() method to create a new invocation configuration from an
        /// existing one.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        /// <summary>
        /// Invokes a command synchronously with the specified invoke configuration.
        /// This method waits until the command is completed.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration to use for the command invokation.</param>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        /// <remarks>
        /// Usage: <code>RemoveSnapshotsCommand.InvokeAndWait(InvokeConfiguration invokeConfiguration,  string SolverSystemId,  IEnumerable<DataReference> Snapshots) ; </code>
        /// 
        /// Use the InvokeConfiguration.Clone() method to create a new invocation configuration from an
        /// existing one.
        /// 
        /// The InvokeConfiguration object used for the command is slightly altered, so the cloned configuration (see remarks below)
        /// is recommended.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            var cmd = new RemoveSnapshotsCommand();
            cmd.SetSolverSystemId(SolverSystemId);
            cmd.SetSnapshots(Snapshots);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        #endregion


        /// <summary>
        /// Creates a new command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveSnapshotsCommand Create()
        {
            return new RemoveSnapshotsCommand();
        }

        /// <summary>
        /// Creates a new command, specifying all the parameters.
        /// </summary>
        /// <param name="SolverSystemId">The identifier of the solver system.</param>
        /// <param name="Snapshots">List of snapshot to remove</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveSnapshotsCommand Create(string SolverSystemId, IEnumerable<DataReference> Snapshots)
        {
            RemoveSnapshotsCommand command = new RemoveSnapshotsCommand();
            command.SetSolverSystemId(SolverSystemId);
            command.SetSnapshots(Snapshots);
            return command;
        }

        #region Parameters setters
        /// <summary>
        /// Sets the 'SolverSystemId' parameter.
        /// </summary>
        /// <param name="new_SolverSystemId">The identifier of the solver system.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveSnapshotsCommand SetSolverSystemId(string new_SolverSystemId)
        {
            this.SolverSystemId = new_SolverSystemId;
            this._arguments_.Add("SolverSystemId");
            return this;
        }
        
        /// <summary>
        /// Sets the 'Snapshots' parameter.
        /// </summary>
        /// <param name="new_Snapshots">List of snapshot to remove</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveSnapshotsCommand SetSnapshots(IEnumerable<DataReference> new_Snapshots)
        {
            this.Snapshots = new_Snapshots;
            this._arguments_.Add("Snapshots");
            return this;
        }
        #endregion

        #region Invokation methods
        
        /// <summary>
        /// Invokes this command synchronously.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <remarks>
        /// Usage: <code>myRemoveSnapshotsCommand.InvokeAndWait(IProtectedContext context) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        /// <summary>
        /// Invokes this command asynchronously.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <remarks>
        /// Usage: <code>myRemoveSnapshotsCommand.InvokeAsync(IProtectedContext context) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
        /// <summary>
        /// Invokes this command synchronously with the specified progress monitor.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <remarks>
        /// Usage: <code>myRemoveSnapshotsCommand.InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor) ; </code>
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        /// <summary>
        /// Invokes this command asynchronously with the specified progress monitor.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="progressMonitor">The parent progress monitor to use for the command invokation.</param>
        /// <remarks>
        /// Usage: <code>myRemoveSnapshotsCommand.InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor) ; </code>
        /// </remarks>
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
                return @"<summary>
 Remove the snapshots from a producing solver system.
 </summary>
 <remarks>
 The caller must ensure that removing these snapshots won't interfere with
 systems using these snapshots for ROM production.
 </remarks>";
            if (paramName == "SolverSystemId") return "The identifier of the solver system.";
            if (paramName == "Snapshots") return "List of snapshot to remove";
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
