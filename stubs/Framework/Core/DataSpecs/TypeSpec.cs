// Host stand-in: the specification of a data-entity type, handed to member applicability handlers.
namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
    }
}
