// Host stand-in: members part 003 calls.
namespace Melmedex.ProjectSchematic
{
    public partial class RequiredInput
    {
        public RequiredInput(string transferType, CellOutputUpdateUsage usage) : this(transferType, 1) { Usage = usage; }

        public CellOutputUpdateUsage Usage { get; private set; }
    }
}
