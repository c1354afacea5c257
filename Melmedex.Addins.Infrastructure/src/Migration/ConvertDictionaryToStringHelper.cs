using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// Converts type spec dictionaries to their string form.
  /// </summary>
  public static class ConvertDictionaryToStringHelper
  {
    /// <summary>
    /// Convert dictionary to string
    /// </summary>
    /// <param name="rawDataDictionary">rawDataDictionary</param>
    /// <returns>string</returns>
    public static string FixedConvertDictionaryToString(IDictionary rawDataDictionary)
    {
      // Mutates and returns the same dictionary instance, so the caller's dictionary is changed
      // too.
      return ScriptSyntaxHelper.ConvertDictionaryToString(FixBaseDictionaryValues(rawDataDictionary));
    }

    /// <summary>
    /// This function is required to check if on of the value is null and has to be replaced with default value "None".
    /// This is done as Core is not supporting Null values in type spec.
    /// </summary>
    /// <param name="rawDataDictionary">rawDataDictionary</param>
    private static IDictionary FixBaseDictionaryValues(IDictionary rawDataDictionary)
    {
      // The keys are copied first because assigning through the indexer while enumerating the live
      // Keys collection would invalidate the enumerator.
      foreach (string key in GetCopyOfDictionaryKeys(rawDataDictionary))
      {
        if (rawDataDictionary[key] == null)
        {
          rawDataDictionary[key] = "None";
        }
        else
        {
          // Every non-null value must be a string; any other type throws InvalidCastException
          // here.
          string value = (string)rawDataDictionary[key];
          // "True", "False" and values ending in "}" (nested dictionaries) stay bare; everything
          // else is quoted. For example, Local becomes "Local". A value that is already quoted
          // gets quoted again.
          if (!string.Equals(value, "True") && !string.Equals(value, "False") && !value.EndsWith("}", System.StringComparison.Ordinal))
          {
            rawDataDictionary[key] = "\"" + value + "\"";
          }
        }
      }

      return rawDataDictionary;
    }

    /// <summary>
    /// Gets a copy of the dictionary keys in a List object.
    /// </summary>
    /// <param name="dictionary">The dictionary.</param>
    /// <returns>Keys collection object.</returns>
    private static IEnumerable<string> GetCopyOfDictionaryKeys(IDictionary dictionary)
    {
      List<string> keys = new List<string>();
      foreach (string key in dictionary.Keys)
      {
        keys.Add(key);
      }

      return keys;
    }
  }
}
