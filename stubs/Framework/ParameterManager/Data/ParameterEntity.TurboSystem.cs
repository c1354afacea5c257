// Host stand-in: members part 005 calls.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The quantity the parameter holds (e.g. "Dimensionless"); its values are then quantities even without a unit.</summary>
        [Spec] public string QuantityName;
    }
}
