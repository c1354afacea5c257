// Host stand-in: members part 001 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Unregisters a file; it is deleted from disk when asked to (DeleteIfNotUsed.Yes).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, DeleteIfNotUsed? DeleteIfNotUsed, bool Force)
        {
            InvokeAndWait(context, FileReference, DeleteIfNotUsed == Commands.DeleteIfNotUsed.Yes, Force);
        }
    }
}
