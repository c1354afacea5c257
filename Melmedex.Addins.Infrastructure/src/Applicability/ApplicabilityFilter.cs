/*
 * Holds one applicability rule for a single data entity type. The rule has a condition, the
 * function that extracts the condition's input, the change applied to each listed member, and
 * whether members absent from the spec may be skipped. Instances never change after construction,
 * and ApplicabilityFilterEvaluator reads them through the internal properties.
 */
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public class ApplicabilityFilter
    {
        private readonly ChangeSpecCondition changeSpecCondition;
        private readonly ExtractConditionInput extractConditionInput;
        private readonly ApplyApplicabilityChangeToMember applyApplicabilityChange;
        private readonly IEnumerable<string> membersToChange;
        private readonly string dataEntityType;
        private readonly bool allowSkippingOfNonexistentMembers;
        /// <summary>
        /// Copies membersToChange into a new list, so later changes to the caller's collection do
        /// not alter the filter. A null sequence makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        public ApplicabilityFilter(string dataEntityType, ChangeSpecCondition changeSpecCondition,
            ExtractConditionInput extractConditionInput, ApplyApplicabilityChangeToMember applyApplicabilityChange, IEnumerable<string> membersToChange, bool allowSkippingOfNonexistentMembers)
        {
            this.changeSpecCondition = changeSpecCondition;
            this.extractConditionInput = extractConditionInput;
            this.membersToChange = new List<string>(membersToChange);
            this.dataEntityType = dataEntityType;
            this.applyApplicabilityChange = applyApplicabilityChange;
            this.allowSkippingOfNonexistentMembers = allowSkippingOfNonexistentMembers;
        }
        /// <summary>
        /// Defaults allowSkippingOfNonexistentMembers to false, so every listed member is applied
        /// without first checking that the spec has it.
        /// </summary>
        public ApplicabilityFilter(string dataEntityType, ChangeSpecCondition changeSpecCondition,
            ExtractConditionInput extractConditionInput, ApplyApplicabilityChangeToMember applyApplicabilityChange,
            IEnumerable<string> membersToChange) : this(dataEntityType, changeSpecCondition,extractConditionInput, applyApplicabilityChange, membersToChange, false)
        {
        }
        internal ChangeSpecCondition ChangeSpecCondition { get { return changeSpecCondition; } }
        internal ExtractConditionInput ExtractConditionInput { get { return extractConditionInput; } }
        internal ApplyApplicabilityChangeToMember ApplyApplicabilityChange { get { return applyApplicabilityChange; } }
        /// <summary>
        /// Returns a fresh copy on each read, so callers cannot modify the stored list.
        /// </summary>
        internal IEnumerable<string> MembersToChange { get { return new List<string>(membersToChange); } }
        internal string DataEntityType { get { return dataEntityType; } }

        internal bool AllowSkippingOfNonexistentMembers { get { return allowSkippingOfNonexistentMembers; } }
    }
}
