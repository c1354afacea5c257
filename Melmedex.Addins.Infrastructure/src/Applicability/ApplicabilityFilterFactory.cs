/*
 * Builds ApplicabilityFilter instances from fixed combinations of ApplicabilityFunctions
 * delegates, so registrations only name the entity type and members. Each method picks a
 * condition, an input extractor and a member change. Update-option conditions read the container
 * through GetContainer, while the environment, override-settings and always-true conditions
 * receive ReturnNull. Only the solver-task method fixes skipping on, and two methods let the
 * caller set it; the rest use the constructor default of false.
 */
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public static class ApplicabilityFilterFactory
    {
        /// <summary>
        /// The caller chooses the condition and its input, while the change is fixed to
        /// MakeMemberSystemWritable.
        /// </summary>
        public static ApplicabilityFilter CreateReadOnlyMemberFilter(
            string dataEntityType,
            ChangeSpecCondition changeSpecCondition,
            ExtractConditionInput extractConditionInput,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType, changeSpecCondition, extractConditionInput,
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberSystemWritable), membersToChange);
        }
        /// <summary>
        /// Applies MakeMemberSystemWritable when IsUpdateOptionRsm holds for the container returned
        /// by GetContainer.
        /// </summary>
        public static ApplicabilityFilter CreateReadOnlyMemberWhenRsmFilter(
            string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType, new ChangeSpecCondition(ApplicabilityFunctions.IsUpdateOptionRsm), new ExtractConditionInput(ApplicabilityFunctions.GetContainer), new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberSystemWritable), membersToChange);
        }
        /// <summary>
        /// ChangeMemberLabelTo(newLabel) is called once here and its returned delegate is stored,
        /// so every matching member gets the same label.
        /// </summary>
        public static ApplicabilityFilter ChangeMemberLabelRsmSolveSettingIsParallel(string dataEntityType, 
            string newLabel,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsUpdateOptionRsmAndExecutionModeParallel),
                new ExtractConditionInput(ApplicabilityFunctions.GetContainer),
                ApplicabilityFunctions.ChangeMemberLabelTo(newLabel),
                membersToChange);
        }

        /// <summary>
        /// Mirrors the parallel variant but is conditioned on
        /// IsUpdateOptionRsmAndExecutionModeSerial. Registering both variants on one type gives
        /// each execution mode its own label.
        /// </summary>
        public static ApplicabilityFilter ChangeMemberLabelRsmSolveSettingIsSerial(string dataEntityType, 
            string newLabel, 
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsUpdateOptionRsmAndExecutionModeSerial),
                new ExtractConditionInput(ApplicabilityFunctions.GetContainer),
                ApplicabilityFunctions.ChangeMemberLabelTo(newLabel),
                membersToChange);
        }

        /// <summary>
        /// Applies MakeMemberExposureSystem when IsUpdateOptionRsmAndExecutionModeParallel holds
        /// for the container.
        /// </summary>
        public static ApplicabilityFilter HideMemberWhenRsmSolveSettingIsParallel(string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsUpdateOptionRsmAndExecutionModeParallel),
                new ExtractConditionInput(ApplicabilityFunctions.GetContainer),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem),
                membersToChange);
        }

        /// <summary>
        /// The condition is the negation of IsUpdateOptionRsm, wrapped in a lambda, so the members
        /// are changed whenever that check is false.
        /// </summary>
        public static ApplicabilityFilter CreateHideMemberWhenNotRsmOrPortalFilter(
            string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(cont => !ApplicabilityFunctions.IsUpdateOptionRsm(cont)),
                new ExtractConditionInput(ApplicabilityFunctions.GetContainer),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem),
                membersToChange);
        }
        /// <summary>
        /// Applies MakeMemberExposureSystem when IsUpdateOptionRsmAndBetaOff holds for the
        /// container.
        /// </summary>
        public static ApplicabilityFilter CreateShowMemberForRsmFilter(
            string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsUpdateOptionRsmAndBetaOff),
                new ExtractConditionInput(ApplicabilityFunctions.GetContainer),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem),
                membersToChange);
        }

        /// <summary>
        /// The filter passes no entity data to the condition: ReturnNull supplies the input and
        /// IsDevelopmentEnvironment decides. When it holds, MakeMemberExposureAnyUser is applied.
        /// </summary>
        public static ApplicabilityFilter CreateShowForDevelopmentOnlyFilter(
            string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsDevelopmentEnvironment),
                new ExtractConditionInput(ApplicabilityFunctions.ReturnNull),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureAnyUser),
                membersToChange);
        }

        /// <summary>
        /// Counterpart to CreateShowForDevelopmentOnlyFilter, applying MakeMemberExposureSystem
        /// when IsNonDevelopmentEnvironment holds.
        /// </summary>
        public static ApplicabilityFilter CreateHideForNonDevelopmentFilter(
    string dataEntityType,
    IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType,
                new ChangeSpecCondition(ApplicabilityFunctions.IsNonDevelopmentEnvironment),
                new ExtractConditionInput(ApplicabilityFunctions.ReturnNull),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem),
                membersToChange);
        }
        /// <summary>
        /// The only method here that hardcodes skipping to true, so members missing from a spec are
        /// passed over. The condition input is the solver task from GetSolverTaskFromContainer.
        /// </summary>
        public static ApplicabilityFilter CreateReadOnlyMembersDuringSolverTaskUpdate(
            string dataEntityType,
            IEnumerable<string> membersToChange)
        {
            return new ApplicabilityFilter(dataEntityType, new ChangeSpecCondition(ApplicabilityFunctions.IsPendingSolverTaskUpdateInProgress),
                new ExtractConditionInput(ApplicabilityFunctions.GetSolverTaskFromContainer),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberSystemWritable), membersToChange, true);
        }

        /// <summary>
        /// The caller sets the skipping flag. The condition gets ReturnNull as its input, so the
        /// filter hands it no container.
        /// </summary>
        public static ApplicabilityFilter CreateHideMembersWhenConditionsNotMetToShowComponentParallelOverrideSettings(
            string dataEntityType,
            IEnumerable<string> membersToChange, bool allowSkippingOfNonexistentMembers)
        {
            return new ApplicabilityFilter(dataEntityType, new ChangeSpecCondition(ApplicabilityFunctions.NotAppropriateTimeToShowComponentParallelDesignPointOverrideSettings),
                new ExtractConditionInput(ApplicabilityFunctions.ReturnNull),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem), membersToChange, allowSkippingOfNonexistentMembers);
        }
        /// <summary>
        /// ReturnTrue makes the condition pass on every evaluation, so the listed members get
        /// MakeMemberExposureSystem for every entity of the type.
        /// </summary>
        public static ApplicabilityFilter CreateHideAlwaysFilter(string dataEntityType, IEnumerable<string> membersToChange, bool allowSkippingOfNonexistentMembers)
        {
            return new ApplicabilityFilter(dataEntityType, new ChangeSpecCondition(ApplicabilityFunctions.ReturnTrue),
                new ExtractConditionInput(ApplicabilityFunctions.ReturnNull),
                new ApplyApplicabilityChangeToMember(ApplicabilityFunctions.MakeMemberExposureSystem), membersToChange, allowSkippingOfNonexistentMembers);
        }
    }
}
