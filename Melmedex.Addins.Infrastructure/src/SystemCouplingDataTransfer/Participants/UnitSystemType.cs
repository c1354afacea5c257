/*
 * Unit system choices with implicit values, so UserDefinedSystem is zero and the default, and
 * inserting or reordering members changes the later numbers.
 */
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    public enum UnitSystemType
    {
        UserDefinedSystem,
        SI,
        MKS_STANDARD,
        UMKS_STANDARD,
        UMKS_CONSISTENT,
        NMMTON_STANDARD,
        NMMDAT_STANDARD,
        NMM_STANDARD,
        NMM_CONSISTENT,
        CGS_STANDARD,
        CGS_CONSISTENT,
        BIN_STANDARD,
        BIN_CONSISTENT,
        BFT_STANDARD,
        BFT_CONSISTENT
    }
}
