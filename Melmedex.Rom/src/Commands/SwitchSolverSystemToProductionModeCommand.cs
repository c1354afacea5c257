using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Rom.DataObjects;

namespace Melmedex.Rom.Commands
{

    /// <summary>
    /// The SwitchSolverSystemToProductionModeCommand
    /// </summary>
    [Melmedex.Core.Commands.CommandAttribute()]
    public class SwitchSolverSystemToProductionModeCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchSolverSystemToProductionModeCommand"/> class.
        /// </summary>
        public SwitchSolverSystemToProductionModeCommand() { }


        /// <summary>
        /// Gets or sets the Solver System Id
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public string SolverSystemId;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Executes the command in the specified context
        /// </summary>
        /// <param name="context"> The specified context. </param>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            if (string.IsNullOrWhiteSpace(SolverSystemId)) throw new ArgumentNullException("SolverSystemId");

            var handler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (handler == null)
            {
                throw new Exception(Melmedex.Core.Locale.Message.Format("The system {0} is not registered.", SolverSystemId));
            }

            handler.SwitchToProduction(context);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync((ICommandBase)command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SwitchSolverSystemToProductionModeCommand Create()
        {
            return new SwitchSolverSystemToProductionModeCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SwitchSolverSystemToProductionModeCommand Create(string SolverSystemId)
        {
            var command = new SwitchSolverSystemToProductionModeCommand();
            command.SetSolverSystemId(SolverSystemId);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SwitchSolverSystemToProductionModeCommand SetSolverSystemId(string new_SolverSystemId)
        {
            SolverSystemId = new_SolverSystemId;
            _arguments_.Add("SolverSystemId");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
