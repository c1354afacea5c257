/*
 * Lowercase journal names for participant, region and variable; as public constants they are
 * compiled into callers, so a change needs those callers rebuilt.
 */
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    public static class SystemCouplingJournalVariableNames
    {
        public const string ParticipantJournalVariableName = "participant";
        public const string RegionJournalVariableName = "region";
        public const string VariableJournalVariableName = "variable";
    }
}
