using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    internal static class ApplicabilityEvalutatorHelper
    {
        /// <summary>
        /// The spec an entity has before any filter applies: the one the sandbox holds, else a
        /// fresh one from the entity's type spec, so that filters change this entity only.
        /// </summary>
        internal static DataEntitySpec GetBaseApplicableEntitySpec(IApplicabilityEvaluatorSandbox sandbox, DataReference entity, IQueryContext context)
        {
            if (sandbox.HasEntitySpec(entity))
            {
                return sandbox.GetEntitySpec(entity);
            }

            TypeSpec typeSpec = DataModelHelper.GetTypeSpec(context, entity);
            return new DataEntitySpec(typeSpec.Members.Select(member => member.Clone()));
        }
    }
}
