// Host stand-in: the command, query and context contracts of the host's command framework.
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public interface ICommandBase { }

    public interface ICommand : ICommandBase
    {
        void Execute(IFullContext context);
    }

    public interface IQuery : ICommandBase
    {
        void Execute(IQueryContext context);
    }

    public interface IUndoRedo
    {
        void Undo(IFullContext context);
        void Redo(IFullContext context);
    }

    /// <summary>Read access: queries run in it, and it invokes further commands and queries.</summary>
    public partial interface IQueryContext
    {
        Project Project { get; }
        EventManager EventManager { get; }
        IProgressMonitor ProgressMonitor { get; }
        CommandCancellationStatus CancellationStatus { get; }
        CommandAsyncResult InvokeAsync(object command);
        CommandAsyncResult InvokeAsync(InvokeConfiguration configuration, object command);
        CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, object command);
        CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments);
        IDisposable ContainerReadLock(DataContainerReference container);
    }

    public partial interface IProtectedContext : IQueryContext { }

    /// <summary>Full access: commands run in it.</summary>
    public partial interface IFullContext : IProtectedContext
    {
        IDisposable ContainerWriteLock(DataContainerReference container);
    }
}
