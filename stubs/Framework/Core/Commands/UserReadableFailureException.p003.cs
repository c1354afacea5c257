// Host stand-in: members part 003 calls.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        /// <summary>The container the failure is about.</summary>
        public DataContainerReference DataContainerReference { get; private set; }

        public void SetDataContainerReference(DataContainerReference reference) { DataContainerReference = reference; }
    }
}
