namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>
    /// The exposure level of a variable.
    /// </summary>
    public enum VariableExposure
    {
        /// <summary>
        /// Standard exposure.
        /// </summary>
        Standard,
        /// <summary>
        /// Expert exposure.
        /// </summary>
        Expert
    }
}
