/*
 * Links one property of a CUESourceDataObject to one parameter of a CCL object. When the property
 * changes while the editor is open, the link builds a nested CCL block and sends it. When the
 * editor reports a change, PropertyLinkMessageParser reads the message, Matches picks the link by
 * path and parameter, and UpdateProperty writes the value back through a CCLValueConverter. The
 * two converters turn text into "True"/"False" or into a quantity in a user unit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.Core.Events;
using Melmedex.CFX.Foundation.Events;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Utils
{
  /// <summary>
  /// Reads the attributes of each CCLParameter element. If there are several such elements, later
  /// ones overwrite earlier values. Boolean.Parse throws unless State is "True" or "False" in any
  /// case, and a missing State leaves IsValid false.
  /// </summary>
  class PropertyLinkMessageParser
  {
    public PropertyLinkMessageParser(String data)
    {
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.LoadXml(data);
      foreach (var o in doc.GetElementsByTagName("CCLParameter"))
      {
        foreach (System.Xml.XmlAttribute attribute in ((System.Xml.XmlNode)o).Attributes)
        {
          if (attribute.Name == "Path")
          {
            _cclPath = attribute.Value;
          }
          else if (attribute.Name == "Parameter")
          {
            _paramName = attribute.Value;
          }
          else if (attribute.Name == "Value")
          {
            _paramValue = attribute.Value;
          }
          else if (attribute.Name == "State")
          {
            _validState = Boolean.Parse(attribute.Value);
          }
        }
      }
    }
    public Boolean IsValid
    {
      get { return _validState; }
    }
    public String Path
    {
      get { return _cclPath; }
    }
    public String Parameter
    {
      get { return _paramName; }
    }
    public String Value
    {
      get { return _paramValue; }
    }
    private String _cclPath, _paramName, _paramValue;
    private Boolean _validState;
  }

  class PropertyToCCLParameterLink : ISingleEntityModifiedEventHandler
  {
    public String PropertyName { get { return _propertyName; } }
    public String CCLPath { get { return _cclObjectPath; } }
    public String ParameterName { get { return _cclParameterName; } }

    public PropertyToCCLParameterLink(String propertyName, String objectPath, String paramName, CUESourceDataObject data, IFullContext context, CCLValueConverter converter)
    {
      _propertyName = propertyName;
      _cclObjectPath = objectPath;
      _cclParameterName = paramName;
      _data = data;
      _converter = converter;
      _context = context;

      // The filter limits events to this data object. The subscription lasts until DetachObserver
      // is called.
      _modifiedObserver = new SingleEntityModifiedObserver(this);
      EventManager.FrameworkInstance.Subscribe(_modifiedObserver,
                                              new Melmedex.CFX.Foundation.Events.SingleEntityModifiedFilter(_data.GetDataReference()));
    }

    /// <summary>
    /// Returns this so it can be chained after the constructor. When set to true, GenerateCCL
    /// returns an empty string and nothing is sent to the application.
    /// </summary>
    public PropertyToCCLParameterLink SetAppToAddinOnly(Boolean val)
    {
      _appToAddinOnly = val;
      return this;
    }

    public void DetachObserver()
    {
      if(EventManager.FrameworkInstance != null)
      {
        EventManager.FrameworkInstance.Unsubscribe(_modifiedObserver);
      }
    }

    private Object ConvertValue(String value)
    {
      return _converter.Convert(value);
    }

    /// <summary>
    /// The property is read under a read lock, and null becomes "". Empty segments are skipped, and
    /// a segment without ':' gets ':' appended. Each segment opens one level, closed by one END.
    /// For example, path "/FLOW/DOMAIN:Default", parameter "X" and value 5 give
    /// "FLOW:\nDOMAIN:Default\nX = 5\nEND\nEND\n".
    /// </summary>
    public String GenerateCCL()
    {
      if (_appToAddinOnly)
        return "";

      System.Text.StringBuilder cclString = new System.Text.StringBuilder();
      Int32 count = 0;
      String value = null;

      using (_context.ContainerReadLock(_data.Container.ContainerReference))
      {
        Object propertyValue = _context.Project.GetProperty(_data.GetDataReference(), _propertyName);
        value = propertyValue != null ? propertyValue.ToString() : "";
      }

      foreach (String frame in _cclObjectPath.Split('/'))
      {
        if (!String.IsNullOrEmpty(frame))
        {
          if (frame.IndexOf(':') < 0)
          {
            cclString.AppendFormat("{0}:\n", frame);
          }
          else
          {
            cclString.AppendFormat("{0}\n", frame);
          }
          count++;
        }
      }
      cclString.AppendFormat("{0} = {1}\n", _cclParameterName, value);

      while (count > 0)
      {
        cclString.Append("END\n");
        count--;
      }

      return cclString.ToString();
    }

    public void UpdateProperty(String value)
    {
      // Events for the edit are discarded while the value is written, so this link does not echo the
      // incoming value back to the application as CCL.
      EventManager.FrameworkInstance.Suspend(_modifiedObserver, SuspendBehavior.DiscardEvents);
      // The finally block resumes the observer even when conversion or SetProperty throws;
      // otherwise this link would stop sending CCL.
      try
      {
        using (_context.ContainerWriteLock(_data.Container.ContainerReference))
        {
          _context.Project.SetProperty(_data.GetDataReference(), PropertyName, ConvertValue(value));
        }
      }
      finally
      {
        EventManager.FrameworkInstance.Resume(_modifiedObserver);
      }
   }

    public Boolean Matches(PropertyLinkMessageParser data)
    {
      // Exact, case-sensitive comparison of path and parameter. The message's Value and State play
      // no part.
      return _cclObjectPath == data.Path && _cclParameterName == data.Parameter;
    }

    /// <summary>
    /// CCL is sent only while the editor is open, once for each entry in "Properties" that equals
    /// this link's property name.
    /// </summary>
    public void HandleEvent(IEvent eventInfo)
    {
      if (_data.EditorOpen())
      {
        var list = eventInfo.GetData("Properties") as IEnumerable<String>;
        foreach (var prop in list)
        {
          if (prop == _propertyName)
            _data.SendCCL(GenerateCCL());
        }
      }
    }

    private String _propertyName, _cclObjectPath, _cclParameterName;
    private SingleEntityModifiedObserver _modifiedObserver;
    private CUESourceDataObject _data;
    private CCLValueConverter _converter;
    private IFullContext _context;
    private Boolean _appToAddinOnly;
  }

  class CCLBoolValueConverter : CCLValueConverter
  {
    /// <summary>
    /// Case-insensitive. Only "true", "on", "1", "y" and "t" give "True"; anything else, including
    /// "yes", gives "False". The result is a string, not a Boolean.
    /// </summary>
    public object Convert(string value)
    {
      var valueLower = value.ToLower();

      if (valueLower == "true" ||
          valueLower == "on" ||
          valueLower == "1" ||
          valueLower == "y" ||
          valueLower == "t")
      {
        return "True";
      }

      return "False";
    }
  }

  class CCLQuantityValueConverter : CCLValueConverter
  {
    private String _quantityName = null;

    public CCLQuantityValueConverter(String units)
    {
      _quantityName = units;
    }

    public object Convert(string value)
    {
      // Null or empty input gives null. Other text is parsed as a Quantity and converted to the
      // user unit named in the constructor.
      if (String.IsNullOrEmpty(value))
      {
        return null;
      }
      else
      {
        Core.Units.Quantity item = new Core.Units.Quantity(value);
        return item.ConvertToUserUnit(_quantityName);
      }
    }
  }
}
