namespace Melmedex.Addins.Infrastructure.Events
{
    /// <summary>
    /// Lists the event sources.
    /// </summary>
    public static class EventSource
    {
        /// <summary>
        /// The Framework event source.
        /// </summary>
        public const string Infrastructure = "Infrastructure";
    }
}
