// Host stand-in: the host's undo stack and its Undo and Redo commands. A command that implements IUndoRedo is kept
// when it has run without failing, if it is the outermost command (one a journal or the user invoked): a command that
// another command runs is part of that one, whose own Undo reverses its work. Undo calls the last kept command's Undo
// and moves it to the redo list, Redo calls its Redo and moves it back; a newly kept command clears the redo list.
// The stack belongs to the project: when another project replaces it (Open), it starts empty.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        private readonly object _undoGate = new object();
        private readonly Stack<IUndoRedo> _undo = new Stack<IUndoRedo>();
        private readonly Stack<IUndoRedo> _redo = new Stack<IUndoRedo>();
        private Project _undoProject;

        /// <summary>Keeps a command that ran in the context without failing, when it can be undone and no other command ran it.</summary>
        internal void KeepForUndo(ExecutionContext context, object command)
        {
            var undoable = command as IUndoRedo;
            if (undoable == null || context.ParentContext != null) return;
            lock (_undoGate)
            {
                ClearIfOtherProject(context.Project);
                _undo.Push(undoable);
                _redo.Clear();
            }
        }

        /// <summary>Undoes (or redoes) the last kept command in the context and moves it to the other list; a failure leaves it where it was.</summary>
        internal void UndoOrRedo(IFullContext context, bool redo)
        {
            IUndoRedo command;
            lock (_undoGate)
            {
                ClearIfOtherProject(context.Project);
                var from = redo ? _redo : _undo;
                if (from.Count == 0) throw new CommandFailedException(redo ? "There is nothing to redo." : "There is nothing to undo.");
                command = from.Peek();
            }
            if (redo) command.Redo(context); else command.Undo(context);
            lock (_undoGate)
            {
                (redo ? _redo : _undo).Pop();
                (redo ? _undo : _redo).Push(command);
            }
        }

        /// <summary>Empties the undo and redo lists when the project is another than the one they were kept for.</summary>
        private void ClearIfOtherProject(Project project)
        {
            if (_undoProject == project) return;
            _undo.Clear();
            _redo.Clear();
            _undoProject = project;
        }
    }

    [Command("Undo", Exposure = ExposureLevel.Public)]
    public partial class UndoCommand : ICommand
    {
        public void Execute(IFullContext context) { ((ExecutionContext)context).CommandManager.UndoOrRedo(context, false); }
    }

    [Command("Redo", Exposure = ExposureLevel.Public)]
    public partial class RedoCommand : ICommand
    {
        public void Execute(IFullContext context) { ((ExecutionContext)context).CommandManager.UndoOrRedo(context, true); }
    }
}
