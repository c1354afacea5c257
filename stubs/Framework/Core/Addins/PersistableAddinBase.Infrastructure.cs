// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Addins
{
    public partial class PersistableAddinBase
    {
    }
}
