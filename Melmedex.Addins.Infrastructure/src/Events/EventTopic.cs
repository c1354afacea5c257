namespace Melmedex.Addins.Infrastructure.Events
{
  /// <summary>
  /// The Framework event topics.
  /// </summary>
  public static class EventTopic
  {
    /// <summary>
    /// Gets the FirstConnectionAdded event topic.
    /// </summary>
    public const string FirstConnectionAdded = "FirstConnectionAdded";

    /// <summary>
    /// Gets the LastConnectionRemoved event topic.
    /// </summary>
    public const string LastConnectionRemoved = "LastConnectionRemoved";

    /// <summary>
    /// Gets the AfterAcquire event topic.
    /// </summary>
    public const string AfterAcquire = "AfterAcquire";

    /// <summary>
    /// Gets the DownstreamContainerAdded event topic.
    /// </summary>
    public const string DownstreamContainerAdded = "DownstreamContainerAdded";

    /// <summary>
    /// Gets the DownstreamContainerRemoved event topic.
    /// </summary>
    public const string DownstreamContainerRemoved = "DownstreamContainerRemoved";
  }
}
