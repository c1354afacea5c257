// Host stand-in: the sandbox in which the host runs the applicability evaluators the add-ins register for a container type
// (Factory<IApplicabilityEvaluator>), over that container's entities, and the members of an entity they leave hidden.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public class ApplicabilitySandbox : IApplicabilityEvaluatorSandbox
    {
        private readonly ProjectSystem.Project project;
        private readonly List<DataReference> entities;
        private readonly Dictionary<DataReference, DataEntitySpec> specs = new Dictionary<DataReference, DataEntitySpec>();
        private readonly Dictionary<DataReference, IDictionary<string, object>> states = new Dictionary<DataReference, IDictionary<string, object>>();

        public ApplicabilitySandbox(IQueryContext context, ProjectSystem.DataContainerReference container)
        {
            project = context.Project;
            entities = project.GetAllDataReferences(container).ToList();
        }

        public IEnumerable<DataReference> GetEntities() { return entities; }
        public IEnumerable<DataReference> GetEntitiesByContainerType(string containerType) { return entities.Where(e => project.GetContainerType(e.Container) == containerType); }
        public bool HasEntitySpec(DataReference entity) { return specs.ContainsKey(entity); }
        public DataEntitySpec GetEntitySpec(DataReference entity) { return specs[entity]; }
        public void SetEntitySpec(DataReference entity, DataEntitySpec spec) { specs[entity] = spec; }
        public bool HasEntityState(DataReference entity) { return states.ContainsKey(entity); }
        public void InitializeEntityState(DataReference entity, IQueryContext context) { states[entity] = context.Project.GetProperties(entity).ToDictionary(p => p.Key, p => p.Value); }
        public IDictionary<string, object> GetEntityState(DataReference entity) { return states[entity]; }

        /// <summary>The members of entity that the evaluators registered for its container's type hide (system or hidden exposure).</summary>
        public static IEnumerable<string> HiddenMembers(IQueryContext context, DataReference entity)
        {
            List<Type> evaluators;
            if (!Melmedex.Utilities.Factory<IApplicabilityEvaluator>.Types.TryGetValue(context.Project.GetContainerType(entity.Container) ?? "", out evaluators)) return new string[0];
            var sandbox = new ApplicabilitySandbox(context, entity.Container);
            foreach (var evaluator in evaluators) ((IApplicabilityEvaluator)Activator.CreateInstance(evaluator, true)).UpdateApplicability(sandbox, context);
            return sandbox.HasEntitySpec(entity) ? sandbox.GetEntitySpec(entity).Members.Where(m => m.Exposure == ExposureLevel.System || m.Exposure == ExposureLevel.Hidden).Select(m => m.Name) : new string[0];
        }
    }
}
