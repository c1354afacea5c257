#region Using directives

using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;

#endregion

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Event names raised by engineering data.
  /// </summary>
  public class Events
  { 
 ///<summary>EngineeringData Initialized event</summary>
    public const string Initialized = @"Initialized";
    /// <summary>DataChanged event name</summary>
    public const string DataChanged = @"Data Changed";
    /// <summary>DataAdded event name</summary>
    public const string DataAdded = @"Data Added";
    /// <summary>DataDeleted event name</summary>
    public const string DataDeleted = @"Data Deleted";
    ///<summary>DataLoaded event name</summary>
    public const string DataLoaded = @"Data Loaded";
    ///<summary>DataSaved event name</summary>
    public const string DataSaved = @"Data Saved";

    ///<summary>SuppressionChanged event name</summary>
    public const string SuppressionChanged = @"Suppression";

    /// <summary>
    /// Event emitted when a preferences editor favorites item has changed.
    /// </summary>
    public const string FavoriteItemChanged = "EngineeringData:FavoriteChanged";
    /// <summary>
    /// Event emitted when a container property has been modified.
    /// </summary>
    public const string ContainerPropertyModified = "EngineeringData::ContainerPropertyModified";
    /// <summary>
    /// Event emitted when a preferences editor filter has changed.
    /// </summary>
    public const string EnableFilterChanged = "EngineeringData::EnableFilterChanged";
  }

  /// <summary>
  /// Used as a camouflage for possible changes in event data tags that should not
  /// ripple thru in other places when this class is making reference. In addition,
  /// not allowing the "Magic" string to propagate data tag values to other classes
  /// are not desirable.
  /// </summary>
  public class EventData
  {
    /// <summary>CommandContext event data tag</summary>
    public const string CommandContext = @"CommandContext";
    /// <summary>Type event data tag</summary>
    public const string Type = @"Type";
    /// <summary>NewDefault event data tag</summary>
    public const string NewDefault = @"NewDefault";
    /// <summary>OldDefault event data tag</summary>
    public const string OldDefault = @"OldDefault";
    /// <summary>Container event data tag</summary>
    public const string Container = @"Container";
  }

  /// <summary>
  /// A standard data event that also carries the owning container reference under the Container
  /// data tag, so handlers can tell which engineering data container the event concerns.
  /// </summary>
  public class EDAStandardDataEvent : StandardDataEvent
  {
    /// <summary>
    /// Event with no data references; only the container tag is added on top of the base event.
    /// </summary>
    public EDAStandardDataEvent(string eventName, string eventSource, DataContainerReference containerReference) : base(eventName, eventSource)
    {
      this.AddData(EventData.Container, containerReference);
    }
    /// <summary>
    /// Event for a sequence of data references; the container tag is added after the base
    /// constructor has stored them.
    /// </summary>
    public EDAStandardDataEvent(string eventName, string eventSource, IEnumerable<DataReference> datarefs, DataContainerReference containerReference) : base(eventName, eventSource, datarefs)
    {
      this.AddData(EventData.Container, containerReference);
    }

    /// <summary>
    /// Params form of the same event; the container comes before the references because a params
    /// array must be the last parameter.
    /// </summary>
    public EDAStandardDataEvent(string eventName, string eventSource, DataContainerReference containerReference, params DataReference[] datarefs) : base(eventName, eventSource, datarefs)
    {
      this.AddData(EventData.Container, containerReference);
    }
  }
}
