// Host stand-in: members part 003 calls.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        /// <summary>Runs the command a data entity type maps to the method name ([DataEntityMethod]), with Entity set.</summary>
        void InvokeMethodAndWait(DataReference entity, string methodName, ArgumentDictionary arguments);
    }

    public partial interface IFullContext
    {
        IProtectedContext ParentContext { get; }
        IFullContext RootContext { get; }
        /// <summary>A context that stays usable from threads after the command returns.</summary>
        IFullContext CreateCallbackContext();
        /// <summary>Runs a command as if invoked from the journal, without journaling it.</summary>
        void PretendToInvoke(object command);
    }
}
