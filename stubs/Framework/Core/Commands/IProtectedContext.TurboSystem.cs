// Host stand-in: members part 005 calls.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        /// <summary>Runs the command registered as a method of the container's type ([DataContainerMethodForJournaling]), with Container set.</summary>
        void InvokeMethodAndWait(DataContainerReference container, string methodName, ArgumentDictionary arguments);

        /// <summary>Whether the context may change the data model (a command's context may).</summary>
        bool AllowDataWrite { get; }
    }
}
