namespace Melmedex.Addins.Infrastructure.Events
{
  /// <summary>
  /// The Framework event names.
  /// </summary>
  public static class EventName
  {
    /// <summary>
    /// Gets the event name for the FirstConnectionAdded event.
    /// </summary>
    public const string FirstConnectionAdded = "FirstConnectionAdded";

    /// <summary>
    /// Gets the event name for the LastConnectionRemoved event.
    /// </summary>
    public const string LastConnectionRemoved = "LastConnectionRemoved";

    /// <summary>
    /// Gets the event name for the AfterAcquire event.
    /// </summary>
    public const string AfterAcquire = "AfterAcquire";

    /// <summary>
    /// Gets the event name for the DownstreamContainerAdded event.
    /// </summary>
    public const string DownstreamContainerAdded = "DownstreamContainerAdded";

    /// <summary>
    /// Gets the event name for the DownstreamContainerRemoved event.
    /// </summary>
    public const string DownstreamContainerRemoved = "DownstreamContainerRemoved";
  }
}
