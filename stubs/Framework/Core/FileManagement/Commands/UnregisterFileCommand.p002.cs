// Host stand-in: members part 002 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, DeleteIfNotUsed deleteIfNotUsed, bool Force)
        {
            InvokeAndWait(context, FileReference, deleteIfNotUsed == DeleteIfNotUsed.Delete, Force);
        }
    }
}
