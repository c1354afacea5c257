// Host stand-in: the entities an applicability evaluator works on, with their specs and state.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    public partial interface IApplicabilityEvaluatorSandbox
    {
        IEnumerable<DataReference> GetEntities();
        bool HasEntitySpec(DataReference entity);
        DataEntitySpec GetEntitySpec(DataReference entity);
        void SetEntitySpec(DataReference entity, DataEntitySpec spec);
        bool HasEntityState(DataReference entity);
        void InitializeEntityState(DataReference entity, IQueryContext context);
        IDictionary<string, object> GetEntityState(DataReference entity);
    }
}
