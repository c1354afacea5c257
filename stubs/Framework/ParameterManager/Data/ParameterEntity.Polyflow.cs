// Host stand-in: members part 003 calls.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The entity property the parameter publishes (null once disassociated).</summary>
        [Spec] public DataReference Entity;
        [Spec] public string EntityProperty;
    }
}
