/*
 * Topology kinds from Point to Volume; Point has value zero and is the default.
 */
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    public enum TopologyType
    {
        Point,
        Curve,
        Surface,
        Volume
    }
}
