namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    /// <summary>
    ///     Each tier represents increase activity and aggressiveness in terms of checking if an output status file is present
    /// </summary>
    internal enum SmartInquireTier
    {
        /// <summary>
        /// Declaration order encodes increasing aggressiveness; One is 0, so reorder with care.
        /// </summary>
        One,
        Two,
        Three,
        Four
    }
}
