/*
 * Computes a data spec for each sandbox entity by applying registered applicability filters, with
 * hooks for derived evaluators. UpdateApplicability registers filters once per instance, then
 * builds each entity's spec, passes it through the per-entity hook and writes it back, and finally
 * calls the whole-sandbox hook. Filters are bucketed by data entity type in two dictionaries:
 * regular ones are matched by exact type, and dynamic data object ones are matched when the key
 * contains the type. Derived classes supply ContainerKey, which every filter's input extractor
 * receives.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public abstract class ApplicabilityFilterEvaluator : IApplicabilityEvaluator
    {
        // dictionary cache - must clear dictionaries if they will ever be registered again
        private readonly Dictionary<string, List<ApplicabilityFilter>> applicabilityFilters = new Dictionary<string, List<ApplicabilityFilter>>();
        private readonly Dictionary<string, List<ApplicabilityFilter>> ddoApplicabilityFilters = new Dictionary<string, List<ApplicabilityFilter>>();
        /// <summary>
        /// Set only after both dictionaries are filled, and only inside registrationLock.
        /// </summary>
        private bool initialized;
        private readonly object registrationLock = new object();
        protected ApplicabilityFilterEvaluator() { }
        protected abstract ContainerKey ContainerKey { get; }
        protected abstract IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters();
        public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            PerformInitializationIfNeeded();
            foreach (var entity in sandbox.GetEntities())
            {
                var currentSpec = GetDataEntitySpecForEntity(sandbox, entity);
                // The hook gets the filtered spec, and its return value, not the spec passed in,
                // is what gets stored for the entity.
                currentSpec = PerformAdditionalApplicabilityUpdatesOnEntity(sandbox,context,entity,currentSpec);
                sandbox.SetEntitySpec(entity, currentSpec);
            }
            // Runs once, after every entity's spec has been set, so an override can see all of
            // them.
            PerformAdditionalApplicabilityUpdates(sandbox, context);
        }
        protected virtual void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
        }
        protected virtual DataEntitySpec PerformAdditionalApplicabilityUpdatesOnEntity(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity, DataEntitySpec entitySpec)
        {
            return entitySpec;
        }
        private static void AddFiltersToDictionary(IEnumerable<ApplicabilityFilter> filters, Dictionary<string, List<ApplicabilityFilter>> dictionary)
        {
            foreach (var filter in filters)
            {
                if (!dictionary.ContainsKey(filter.DataEntityType))
                    dictionary.Add(filter.DataEntityType, new List<ApplicabilityFilter>());
                dictionary[filter.DataEntityType].Add(filter);
            }
        }

        protected virtual IEnumerable<ApplicabilityFilter> RegisterDynamicDataObjectApplicabilityFilters()
        {
            yield break;
        }
        /// <summary>
        /// Changes members of currentSpec in place and returns the same instance. When skipping is
        /// disallowed, GetMember is called for every listed member without asking HasMember first.
        /// </summary>
        private static DataEntitySpec ApplyFilter(DataEntitySpec currentSpec, ApplicabilityFilter filter)
        {
            // apply the filter on the data spec
            foreach (var member in filter.MembersToChange)
                if ((!filter.AllowSkippingOfNonexistentMembers) || currentSpec.HasMember(member))
                    filter.ApplyApplicabilityChange(currentSpec.GetMember(member));
            return currentSpec;
        }
        private DataEntitySpec ProcessApplicabilityFilters(IApplicabilityEvaluatorSandbox sandbox,
            DataReference entity, DataEntitySpec currentSpec, IEnumerable<ApplicabilityFilter> filters)
        {
            // Entity state is created lazily here because each filter's input extractor reads it.
            if (!sandbox.HasEntityState(entity))
                sandbox.InitializeEntityState(entity, CurrentContext.AsQueryContext);
            var returnVal = currentSpec;
            // Filters run in list order, and each applies to the spec left by the previous one. A
            // filter whose condition is false leaves the spec unchanged.
            foreach (var filter in filters)
            {
                var changeConditionResult = filter.ExtractConditionInput(ContainerKey, entity, sandbox.GetEntityState(entity));
                if (filter.ChangeSpecCondition(changeConditionResult))
                    returnVal = ApplyFilter(returnVal, filter);
            }
            return returnVal;
        }

        private DataEntitySpec GetDataEntitySpecForEntity(IApplicabilityEvaluatorSandbox sandbox, DataReference entity)
        {
            var returnVal = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, CurrentContext.AsQueryContext);
            // Without a matching filter, a spec already in the sandbox takes precedence over the
            // freshly built base spec. With filters, the base spec is the starting point and any
            // existing sandbox spec is not used.
            if (!HaveApplicabilityFilterForType(entity.Type))
            {
                if (sandbox.HasEntitySpec(entity))
                    returnVal = sandbox.GetEntitySpec(entity);
                return returnVal;
            }
            return ProcessApplicabilityFilters(sandbox, entity,
                returnVal, GetAllApplicabilityFiltersForType(entity.Type));
        }

        private void PerformInitializationIfNeeded()
        {
            lock (registrationLock)
            {
                if (initialized)
                    return;
                // RegisterDynamicDataObjectApplicabilityFilters may be a lazy iterator. Its body
                // runs when AddFiltersToDictionary enumerates it, which is still under the lock.
                var filters = RegisterApplicabilityFilters();
                var ddoFilters = RegisterDynamicDataObjectApplicabilityFilters();
                applicabilityFilters.Clear();
                ddoApplicabilityFilters.Clear();
                AddFiltersToDictionary(filters, applicabilityFilters);
                AddFiltersToDictionary(ddoFilters, ddoApplicabilityFilters);
                initialized = true;
            }
        }
        /// <summary>
        /// Exact-type filters come first, followed by those of every dynamic data object key that
        /// contains the type as a substring. For type "Pump", the keys "Pump" and "PumpSet" both
        /// match.
        /// </summary>
        private IEnumerable<ApplicabilityFilter> GetAllApplicabilityFiltersForType(string type)
        {
            var returnList = new List<ApplicabilityFilter>();
            if (applicabilityFilters.ContainsKey(type))
                returnList.AddRange(applicabilityFilters[type]);
            foreach (var key in ddoApplicabilityFilters.Keys)
                if (key.Contains(type))
                    returnList.AddRange(ddoApplicabilityFilters[key]);
            return returnList;
        }

        /// <summary>
        /// Matches exactly as GetAllApplicabilityFiltersForType does. Every key is added together
        /// with a filter, so true means that method returns at least one filter. Keep the two
        /// methods in step.
        /// </summary>
        private bool HaveApplicabilityFilterForType(string type)
        {
            if (applicabilityFilters.ContainsKey(type))
                return true;
            foreach (var key in ddoApplicabilityFilters.Keys)
                if (key.Contains(type))
                    return true;
            return false;
        }
    }
}
