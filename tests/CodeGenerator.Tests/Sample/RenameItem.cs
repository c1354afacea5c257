// Sample command source for the generator tests; read as text, not compiled with the tests.
using Melmedex.Core.Commands;

namespace Sample.Commands
{
    /// <summary>
    /// Renames an item and returns its old name.
    /// </summary>
    [Command("RenameItem")]
    public partial class RenameItem
    {
        /// <summary>
        /// The new name of the item.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// How often to rename.
        /// </summary>
        [Parameter(IsOptional = true)]
        public int? Count;

        [Parameter(IsReturnValue = true)]
        public Output<string> OldName;

        public void Execute(object context)
        {
            OldName.Set("old " + Name + " x" + Count);
        }
    }
}
