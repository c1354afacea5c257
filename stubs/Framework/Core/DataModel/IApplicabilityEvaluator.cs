// Host stand-in: an add-in's evaluator of which entity members are shown and writable now.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    public partial interface IApplicabilityEvaluator
    {
        void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context);
    }
}
