// Host stand-in: the one context class behind IFullContext, IProtectedContext and IQueryContext.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext : IFullContext
    {
        private sealed class NoLock : IDisposable { public void Dispose() { } }

        public ExecutionContext(Func<Project> project, EventManager eventManager)
        {
            _project = project;
            EventManager = eventManager;
            ProgressMonitor = new ProgressMonitor();
        }

        private readonly Func<Project> _project;

        public CommandManager CommandManager { get; set; }
        public Project Project { get { return _project(); } }
        public EventManager EventManager { get; private set; }
        public IProgressMonitor ProgressMonitor { get; private set; }
        public CommandCancellationStatus CancellationStatus { get; set; }
        public ExecutionContext ParentContext { get; private set; }
        public ExecutionContext RootContext { get { return ParentContext == null ? this : ParentContext.RootContext; } }

        internal ExecutionContext CreateChild(IProgressMonitor progressMonitor)
        {
            return new ExecutionContext(_project, EventManager)
            {
                CommandManager = CommandManager,
                ParentContext = this,
                ProgressMonitor = progressMonitor ?? ProgressMonitor,
            };
        }

        public IDisposable ContainerReadLock(DataContainerReference container) { return new NoLock(); }
        public IDisposable ContainerWriteLock(DataContainerReference container) { return new NoLock(); }

        public CommandAsyncResult InvokeAsync(object command) { return CommandManager.Execute(this, command); }

        public CommandAsyncResult InvokeAsync(InvokeConfiguration configuration, object command)
        {
            return CommandManager.Execute(this, command, configuration == null ? null : configuration.ProgressMonitor);
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, object command)
        {
            return CommandManager.Execute(this, command, progressMonitor);
        }

        public CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments)
        {
            object command;
            try { command = CommandManager.Create(name, arguments); }
            catch (Exception e) { return new CommandAsyncResult(null, e); }
            return CommandManager.Execute(this, command);
        }

        /// <summary>Invokes a command by name and gives back its return value(s); a failure is thrown.</summary>
        public object Invoke(string name, IDictionary<string, object> arguments)
        {
            var command = CommandManager.Create(name, arguments);
            CommandManager.Execute(this, command).Wait();
            return CommandManager.GetReturnValue(command);
        }
    }

    /// <summary>The context of the running command (the root context outside any command).</summary>
    public static partial class CurrentContext
    {
        [ThreadStatic] private static Stack<ExecutionContext> _stack;
        public static ExecutionContext Root { get; set; }

        private static Stack<ExecutionContext> Stack { get { return _stack ?? (_stack = new Stack<ExecutionContext>()); } }

        private static ExecutionContext Current { get { return Stack.Count > 0 ? Stack.Peek() : Root; } }

        public static bool IsAvailable { get { return Current != null; } }
        public static bool IsCommandContext { get { return Current != null; } }
        public static bool IsWriteContext { get { return Current != null; } }
        public static IQueryContext AsQueryContext { get { return Current; } }
        public static IProtectedContext AsCommandContext { get { return Current; } }
        public static IProtectedContext AsProtectedContext { get { return Current; } }
        public static IFullContext AsWriteContext { get { return Current; } }
        public static EventManager EventManager { get { return Current == null ? null : Current.EventManager; } }

        public static void Push(ExecutionContext context) { Stack.Push(context); }
        public static void Pop() { Stack.Pop(); }
    }
}
