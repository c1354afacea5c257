/*
 * Holds a two-way mapping between WB2 and WB1 preference names read from an XML file, and tells
 * listeners the current WB1 preference values when a mapped WB2 preference changes. Load fills the
 * maps. The constructor subscribes to the framework's entity-modified event. Its handler checks
 * the changed entity against the mapping and calls FirePreferencesChanged, which gathers values
 * through GetWB1Preferences and raises PreferencesChanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Preferences
{
    public class PreferenceHandler
    {
        /// <summary>
        /// Keyed by WB2 name; its keys decide which preferences GetWB1Preferences reads and which
        /// entity changes raise the event.
        /// </summary>
        public Dictionary<string, string> WB2ToWB1Preferences { get; private set; }
        /// <summary>
        /// Reverse lookup keyed by WB1 name; when several WB2 names share one WB1 name, it keeps
        /// the first WB2 name read.
        /// </summary>
        public Dictionary<string, string> WB1ToWB2Preferences { get; private set; }

        public PreferenceHandler()
        {
            WB2ToWB1Preferences = new Dictionary<String, String>();
            WB1ToWB2Preferences = new Dictionary<String, String>();
            try
            {
                FrameworkEvents.Instance.EntityModified += FrameworkEvents_EntityModified;
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~PreferenceHandler()
        {
            try
            {
                FrameworkEvents.Instance.EntityModified -= FrameworkEvents_EntityModified;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Load(string xmlFileName)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities or DTDs named in the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(xmlFileName);
            // A file without a PreferenceMaps root leaves both maps as they were; calling Load
            // again adds to the existing entries.
            XmlNode rootNode = doc.SelectSingleNode("/PreferenceMaps");
            if (rootNode == null)
            {
                return;
            }

            foreach (XmlNode childNode in rootNode.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Comment)
                    continue;
                // Each child maps its For attribute, the WB2 name, to its inner text, the WB1
                // name.
                XmlNode attributeNode = childNode.Attributes.GetNamedItem("For");

                string wb1Pref = childNode.InnerText;
                // The first entry for a WB2 name is kept and later repeats are ignored. Example:
                // For="A" with text X, then For="B" with text X, gives A to X and B to X, but only
                // X to A in the reverse map.
                if (!WB2ToWB1Preferences.ContainsKey(attributeNode.Value))
                    WB2ToWB1Preferences.Add(attributeNode.Value, wb1Pref);
                //Since we could potentially have multiple WB2 preferences referring back
                //to the same WB1 preference, there is a possibility for exceptions 
                //being thrown on the Add.
                if (!WB1ToWB2Preferences.ContainsKey(wb1Pref))
                    WB1ToWB2Preferences.Add(wb1Pref, attributeNode.Value);
            }
        }

        public event EventHandler<PreferencesChangedEventArgs> PreferencesChanged;
        //Event that fires when WB2 Preferences change. The Add-in will be able to listen to 
        //this event. We also pass back WB1 Preferences in this event on the onset so that
        //the add-in does not have to do another WB2->WB1 transfer afterwards.

        public void FirePreferencesChanged(IFullContext context)
        {
            try
            {
                PreferencesChangedEventArgs eventArgs = new PreferencesChangedEventArgs(context);
                var listWB1Prefs = eventArgs.WB1Preferences;
                // The keys come from a single dictionary, so Add here cannot meet a duplicate key.
                foreach (var wb1Pref in GetWB1Preferences(context))
                {
                    listWB1Prefs.Add(wb1Pref.Key, wb1Pref.Value);
                }

                if (PreferencesChanged != null)
                    PreferencesChanged(this, eventArgs);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads each mapped WB2 preference through the preference queries and stores its value
        /// under the WB1 name, converted to the form WB1 uses.
        /// </summary>
        public Dictionary<string, object> GetWB1Preferences(IQueryContext context)
        {
            Dictionary<string, object> wb1PrefDict = new Dictionary<String, Object>();

            foreach (KeyValuePair<string, string> WB2PrefToWB1Pref in WB2ToWB1Preferences)
            {
                object wb1PrefValue = null;
                DataSpec prefDataSpec = null;

                // The three install path preferences may not exist, so they are queried only after
                // an existence check, and are skipped when either the value or its spec is
                // missing. All other keys are queried directly.
                if (WB2PrefToWB1Pref.Key.Equals("HFSS Install Path") ||
                    WB2PrefToWB1Pref.Key.Equals("Maxwell Install Path") ||
                    WB2PrefToWB1Pref.Key.Equals("Q3D Extractor Install Path"))
                {
                    if (DoesPreferenceExistQuery.InvokeAndWait(context, WB2PrefToWB1Pref.Key))
                    {
                        wb1PrefValue = GetPreferenceValueQuery.InvokeAndWait(context, WB2PrefToWB1Pref.Key);
                        prefDataSpec = GetPreferenceValueSpecQuery.InvokeAndWait(context, WB2PrefToWB1Pref.Key);
                    }
                    if (wb1PrefValue == null) continue;
                    if (prefDataSpec == null) continue;
                }
                else
                {
                    wb1PrefValue = GetPreferenceValueQuery.InvokeAndWait(context, WB2PrefToWB1Pref.Key);
                    prefDataSpec = GetPreferenceValueSpecQuery.InvokeAndWait(context, WB2PrefToWB1Pref.Key);
                }

                // An array with one element or none is replaced by its first element. If the cast
                // or lookup throws, the value stays as read.
                if (prefDataSpec.DataType.IsArray)
                {
                    try
                    {
                        var wb1PrefArray = (IEnumerable<object>)wb1PrefValue;
                        if (ListOperations.Count(wb1PrefArray) <= 1)
                        //This is because WB1 does not treat the preference as an Array, but WB2 will.
                        {
                            wb1PrefValue = ListOperations.First(wb1PrefArray);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (prefDataSpec.DataType.FullName.Equals("Melmedex.Utilities.Color"))
                {
                    try
                    {
                        Color color = new Color();
                        Color wb2PrefValue = (Color)wb1PrefValue;
                        int r = wb2PrefValue.Red;
                        int g = wb2PrefValue.Green;
                        int b = wb2PrefValue.Blue;
                        // Packs the channels into one int with red in the low byte. Example: red
                        // 255, green 128, blue 0 gives 255 + 32768 = 33023. If the value is not a
                        // Color, the cast throws and the original value is kept.
                        wb1PrefValue = r | (g << 8) | (b << 16);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Two WB2 keys mapped to the same WB1 name leave the value of the later one.
                wb1PrefDict[WB2PrefToWB1Pref.Value] = wb1PrefValue;
            }
            return wb1PrefDict;
        }

        private void FrameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {
            // Events whose Entity data is not a DataReference are ignored.
            var entity = e.EventInformation.GetData("Entity") as DataReference;
            if (entity == null)
            {
                return;
            }
            // Only entities whose type starts with Preference (ordinal match) and whose name is a
            // mapped WB2 key raise the event, using the modifying event's own context.
            if (entity.Type.StartsWith("Preference", StringComparison.Ordinal))
            {
                if (WB2ToWB1Preferences.ContainsKey(entity.Name))
                {
                    FirePreferencesChanged(e.Context);
                }
            }
        }
    }

    public class PreferencesChangedEventArgs : EventArgs
    {
        public Dictionary<string, object> WB1Preferences { get; private set; }
        public IFullContext Context { get; private set; }
        /// <summary>
        /// Starts with an empty dictionary, which FirePreferencesChanged fills before raising the
        /// event.
        /// </summary>
        public PreferencesChangedEventArgs(IFullContext context)
        {
            WB1Preferences = new Dictionary<string, object>();
            Context = context;
        }
    }
}
