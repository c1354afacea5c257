// Host stand-in: members part 002 calls.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>The name of the event being delivered (empty between events).</summary>
        public string Name { get; set; } = string.Empty;
    }
}
