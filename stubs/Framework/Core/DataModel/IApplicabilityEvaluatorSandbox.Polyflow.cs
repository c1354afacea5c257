// Host stand-in: members part 003 calls.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial interface IApplicabilityEvaluatorSandbox
    {
        /// <summary>The sandboxed entities that live in containers of the given type.</summary>
        IEnumerable<DataReference> GetEntitiesByContainerType(string containerType);
    }
}
