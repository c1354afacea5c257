namespace Melmedex.Rom.Events
{
    /// <summary>
    /// Contains event topics for Rom project events.
    /// </summary>
    public static class EventTopics
    {
        /// <summary>
        /// The main topic for ROM events, for any other generic event related to ROM.
        /// </summary>
        public static string ROM = "ROM";
    }
}
