using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None, Namespace = "Infrastructure")]
    public class SolverTaskReconnectCommand : ICommand
    {
        private DataReference entity;
        /// <summary>
        /// Reference to the SolverTask object.
        /// </summary>
        [Parameter]
        public DataReference Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        public void Execute(IFullContext context)
        {
            SolverTask solverTask = context.Project.TryBind<SolverTask>(Entity);
            solverTask.Reconnect(context);
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return context.InvokeAsync(cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true
                                       };
            context.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return context.InvokeAsync(progressMonitor, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true,
                                           ProgressMonitor = progressMonitor
                                       };
            context.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return context.InvokeAsync(invokeConfiguration, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true
                                       };
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd_).Wait();
        }

        /// <summary>
        /// Creates a new SolverTaskReconnectCommand.
        /// </summary>
        /// <returns>The new command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand Create()
        {
            return new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
        }

        /// <summary>
        /// Creates a new SolverTaskReconnectCommand with its parameters set.
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <returns>The new command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand Create(Melmedex.Core.DataModel.DataReference Entity)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand();
            cmd_.SetEntity(Entity);
            return cmd_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskReconnectCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskReconnectCommand.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskReconnectCommand
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">Command execution context.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Marks parameters as having been specified by an argument list.  This is only set to true when a command is created via an argument list.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
        /// <summary>
        /// List of Parameters which were specified in the Arguments to the command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (0 == paramName.Length)
            {
                return @"<summary>
 Reconnects to the solver task, when the run is finished.
 </summary>";
            }
            else if ("Entity" == paramName)
            {
                return @"Reference to the SolverTask object.";
            }
            else
            {
                return null;
            }
        }
    }

    public abstract class SolverTaskStartPollingCommand : ICommand
    {
        protected abstract Melmedex.Core.DataModel.ProjectSystem.DataContainerReference DataContainerReference { get; }
        protected abstract ContainerKey ContainerKey { get; }

        public void Execute(IFullContext context)
        {
            SolverTask solverTask = null;

            using (context.ContainerReadLock(DataContainerReference))
            {
                solverTask = SolverTask.GetSolverTaskDataObject(DataContainerReference, ContainerKey);
            }

            if (solverTask != null)
            {
                solverTask.StartPollingForSpecifiedOutputFiles();
            }
        }
    }

    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None, Namespace = "Infrastructure")]
    public class SolverTaskStopCommand : ICommand
    {
        private DataReference entity;
        /// <summary>
        /// Reference to the SolverTask object.
        /// </summary>
        [Parameter]
        public DataReference Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        private CommandCancellationStatus commandInterruptStatus;
        /// <summary>
        /// An enum indicating the status of the interrupted command
        /// </summary>
        [Parameter]
        public CommandCancellationStatus InterruptType
        {
            get { return commandInterruptStatus; }
            set { commandInterruptStatus = value; }
        }

        public void Execute(IFullContext context)
        {
            SolverTask solverTask = context.Project.TryBind<SolverTask>(Entity);

            bool containerIsCoupledToServerTask =
                (Melmedex.ProjectSchematic.Queries.GetCoupledServerContainerQuery.InvokeAndWait(context, solverTask.Container.ContainerReference) != null);

            if (!containerIsCoupledToServerTask)
            {
                // Because we call Stop *after* the item has completed its task, a race condition exists.  If the task is still
                // busy preparing to run, then Stop will silently return without having done anything.  To remedy this, block the
                // stop call until the task has actually started before issuing the stop.
                solverTask.WaitUntilStarted();
                solverTask.Stop(context, InterruptType);
            }
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return context.InvokeAsync(cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true
                                       };
            context.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return context.InvokeAsync(progressMonitor, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true,
                                           ProgressMonitor = progressMonitor
                                       };
            context.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return context.InvokeAsync(invokeConfiguration, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            var invokeConfiguration_ = new InvokeConfiguration
                                       {
                                           WillBeWaitedFor = true
                                       };
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration_, cmd_).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd_);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="invokeConfiguration">The InvokeConfiguration.</param>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd_).Wait();
        }

        /// <summary>
        /// Creates a new SolverTaskStopCommand.
        /// </summary>
        /// <returns>The new command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand Create()
        {
            return new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
        }

        /// <summary>
        /// Creates a new SolverTaskStopCommand with its parameters set.
        /// </summary>
        /// <param name="Entity">Reference to the SolverTask object.</param>
        /// <param name="InterruptType">An enum indicating the status of the interrupted command</param>
        /// <returns>The new command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand Create(Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.CommandCancellationStatus InterruptType)
        {
            var cmd_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand();
            cmd_.SetEntity(Entity);
            cmd_.SetInterruptType(InterruptType);
            return cmd_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskStopCommand SetInterruptType(Melmedex.Core.Commands.CommandCancellationStatus new_InterruptType)
        {
            InterruptType = new_InterruptType;
            _arguments_.Add("InterruptType");
            return this;
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invoke and wait for SolverTaskStopCommand.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// InvokeAsync for SolverTaskStopCommand
        /// </summary>
        /// <param name="progressMonitor">The progress monitor.</param>
        /// <param name="context">Command execution context.</param>
        /// <returns>Command Async Result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Marks parameters as having been specified by an argument list.  This is only set to true when a command is created via an argument list.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
        /// <summary>
        /// List of Parameters which were specified in the Arguments to the command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (0 == paramName.Length)
            {
                return @"<summary>
 Allows stopping the SolverTask.
 </summary>";
            }
            else if ("Entity" == paramName)
            {
                return @"Reference to the SolverTask object.";
            }
            else if ("InterruptType" == paramName)
            {
                return @"An enum indicating the status of the interrupted command";
            }
            else
            {
                return null;
            }
        }
    }

    public abstract class SwitchSolutionToBackgroundModeCommandBase : ICommand
    {
        public void Execute(IFullContext context)
        {
            BeforeExecute(context);
            if (!ProjectHasBeenSaved(context))
            {
                throw new UserReadableFailureException(Message.Format("Cannot run background job on project that has never been saved."));
            }

            var task = GetSolverTask(context) as Data.SolverMultimodeForegroundTask;

            if (task == null)
            {
                return;
            }

            if (!task.IsInForegroundMode)
            {
                throw new UserReadableFailureException(Message.Format("Unable to switch task to background mode -- already running in the background."));
            }

            task.SwitchToBackgroundMode();

            AfterExecute(context);
        }

        protected virtual void BeforeExecute(IFullContext context)
        {

        }
        protected virtual void AfterExecute(IFullContext context)
        {

        }

        private static bool ProjectHasBeenSaved(IFullContext context)
        {
            return context.Project.FileManager.GetProjectFile() != null;
        }

        protected abstract SolverTask GetSolverTask(IFullContext context);
    }
}
namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    /// <summary>
    /// Invoker class for SolverRsmTaskResumeQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskResumeInvoker
    {
        /// <summary>
        /// Name of the SolverRsmTaskResumeQuery.
        /// </summary>
        public static string Name = "SolverRsmTaskResume";

        /// <summary>
        /// Invoke SolverRsmTaskResumeQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>CommandAsyncResult for this query</returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String AddinTaskInfoKey, System.Object UpdateOptions)
        {
            var invoker_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker();
            invoker_.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker_.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync((SolverRsmTaskResumeInvoker.Name), invoker_._args);
        }

        /// <summary>
        /// Invoke and wait the SolverRsmTaskResumeQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String AddinTaskInfoKey, System.Object UpdateOptions)
        {
            var invoker_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker();
            invoker_.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker_.SetUpdateOptions(UpdateOptions);
            context.InvokeAsync((SolverRsmTaskResumeInvoker.Name), invoker_._args).Wait();
        }

        /// <summary>
        /// Create new instance of CmdInvoker.
        /// </summary>
        /// <returns>returns reference of CmdInvoker.</returns>
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker Create()
        {
            return new Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker();
        }

        /// <summary>
        /// Sets the System.String for AddinTaskInfoKey.
        /// </summary>
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker SetAddinTaskInfoKey(System.String AddinTaskInfoKey)
        {
            ((System.Collections.Generic.Dictionary<System.String, System.Object>)_args)["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }

        /// <summary>
        /// Sets the System.Object for UpdateOptions.
        /// </summary>
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverRsmTaskResumeInvoker SetUpdateOptions(System.Object UpdateOptions)
        {
            ((System.Collections.Generic.Dictionary<System.String, System.Object>)_args)["UpdateOptions"] = UpdateOptions;
            return this;
        }

        /// <summary>
        /// Invoke and wait the SolverRsmTaskResumeQuery synchronously.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync((SolverRsmTaskResumeInvoker.Name), _args).Wait();
        }

        /// <summary>
        /// Invoke SolverRsmTaskResumeQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>CommandAsyncResult for this query</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync((SolverRsmTaskResumeInvoker.Name), _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }

    /// <summary>
    /// Invoker class for SolverTaskAbandonQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskAbandonInvoker
    {
        /// <summary>
        /// Name of the SolverTaskAbandonQuery.
        /// </summary>
        public static string Name = "SolverTaskAbandon";

        /// <summary>
        /// Invoke SolverTaskAbandonQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>CommandAsyncResult for this query</returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var invoker_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskAbandonInvoker();
            invoker_.SetEntity(Entity);
            return context.InvokeAsync((SolverTaskAbandonInvoker.Name), invoker_._args);
        }

        /// <summary>
        /// Invoke and wait the SolverTaskAbandonQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var invoker_ = new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskAbandonInvoker();
            invoker_.SetEntity(Entity);
            context.InvokeAsync((SolverTaskAbandonInvoker.Name), invoker_._args).Wait();
        }

        /// <summary>
        /// Create new instance of CmdInvoker.
        /// </summary>
        /// <returns>returns reference of CmdInvoker.</returns>
        public static Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskAbandonInvoker Create()
        {
            return new Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskAbandonInvoker();
        }

        /// <summary>
        /// Sets the Melmedex.Core.DataModel.DataReference for Entity.
        /// </summary>
        public Melmedex.Addins.Infrastructure.Solving.Commands.SolverTaskAbandonInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            ((System.Collections.Generic.Dictionary<System.String, System.Object>)_args)["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Invoke and wait the SolverTaskAbandonQuery synchronously.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync((SolverTaskAbandonInvoker.Name), _args).Wait();
        }

        /// <summary>
        /// Invoke SolverTaskAbandonQuery.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>CommandAsyncResult for this query</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync((SolverTaskAbandonInvoker.Name), _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
