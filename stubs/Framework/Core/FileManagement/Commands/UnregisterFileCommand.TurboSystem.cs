// Host stand-in: members part 005 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Unregisters a file; it is deleted from disk unless DeleteIfNotUsed says No.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileReference, DeleteIfNotUsed? DeleteIfNotUsed, bool Force)
        {
            return context.InvokeAsync(new UnregisterFileCommand { FileReference = FileReference, DeleteFile = DeleteIfNotUsed != Commands.DeleteIfNotUsed.No, Force = Force });
        }
    }
}
