/*
 * Loads help identifiers from a help XML node into three lookup tables and answers lookups against
 * them. Resume must run first, since until then every getter returns null. Sidebar and tooltip IDs
 * are keyed by a SystemId attribute, while quick help IDs are keyed by container name and then by
 * State. Each getter turns a missing or empty entry into null, so callers need to test only for
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melmedex.ProjectSchematic;


namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    class HelpIds
    {
        internal HelpIds()
        {
            _quickHelpIdLists = new Dictionary<string, Dictionary<State, string>>();
            _sidebarHelpIds = new Dictionary<string, string>();
            _tooltipHelpIds = new Dictionary<string, string>();
        }

        /// <summary>
        /// The key is a SystemId value stored by Resume. A null argument makes the dictionary
        /// lookup throw.
        /// </summary>
        internal string GetSidebarHelpId(string templateName)
        {
            string helpId;

            _sidebarHelpIds.TryGetValue(templateName, out helpId);
            if (String.IsNullOrEmpty(helpId))
            {
                return null;
            }
            return helpId;
        }

        internal string GetTooltipHelpId(string templateName)
        {
            string helpId;

            _tooltipHelpIds.TryGetValue(templateName, out helpId);
            if (String.IsNullOrEmpty(helpId))
            {
                return null;
            }
            return helpId;
        }

        /// <summary>
        /// Tries an exact container name first, then falls back to any stored name found inside
        /// containerBaseName.
        /// </summary>
        internal string GetQuickHelpId(string containerBaseName, State state)
        {
            Dictionary<State, string> quickHelpIds;

            _quickHelpIdLists.TryGetValue(containerBaseName, out quickHelpIds);

            // An exact match ends the search even when it has no ID for this state, so the
            // fallback loop is never reached.
            if (quickHelpIds != null)
            {
                string helpId;
                quickHelpIds.TryGetValue(state, out helpId);
                if (String.IsNullOrEmpty(helpId))
                {
                    return null;
                }
         
                return helpId;
            }

            // If there are no quick help IDs for the container base name,
            // see if an available container base name is contained.
            foreach (string availableBaseName in _quickHelpIdLists.Keys)
            {
                // StartsWith is already covered by Contains, so any substring match qualifies; for
                // example, "Pump2Outlet" matches a key "Pump". The first matching key returns,
                // even if its list lacks the state.
                if (containerBaseName.StartsWith(availableBaseName, StringComparison.Ordinal) ||
                    containerBaseName.Contains(availableBaseName))
                {
                    string helpId;
                    _quickHelpIdLists[availableBaseName].TryGetValue(state, out helpId);
                    if (String.IsNullOrEmpty(helpId))
                    {
                        return null;
                    }
                    return helpId;
                }
            }

            return null;
        }

        internal void Resume(XmlNode helpNode)
        {
            foreach (XmlNode helpSection in helpNode.ChildNodes)
            {
                if (helpSection.NodeType == XmlNodeType.Element)
                {
                    // Each QuickHelpIds element needs a ContainerName attribute, and each
                    // QuickHelpId needs a State attribute that exactly names a State member. A
                    // missing attribute or an unknown name throws.
                    if (helpSection.Name == "QuickHelpIdList")
                    {
                        foreach (XmlNode quickHelpList in helpSection.SelectNodes("QuickHelpIds"))
                        {
                            Dictionary<State, string> quickHelpIds = new Dictionary<State, string>();
                            foreach (XmlNode helpId in quickHelpList.SelectNodes("QuickHelpId"))
                            {
                                XmlNode stateElement = helpId.Attributes.GetNamedItem("State");
                                State state = (State)System.Enum.Parse(typeof(State), stateElement.Value);
                                string value = helpId.InnerText;
                                // Add throws if the same State appears twice within one list.
                                quickHelpIds.Add(state, value);
                            }

                            XmlNode containerNameElement = quickHelpList.Attributes.GetNamedItem("ContainerName");
                            // A repeated container name throws here, so calling Resume twice with
                            // the same XML fails.
                            _quickHelpIdLists.Add(containerNameElement.Value, quickHelpIds);
                        }
                    }

                    if (helpSection.Name == "SidebarHelpIds")
                    {
                        foreach (XmlNode sidebarHelpIds in helpSection.SelectNodes("SidebarHelpId"))
                        {
                            XmlNode systemIdElement = sidebarHelpIds.Attributes.GetNamedItem("SystemId");
                            // Entries without a SystemId are skipped rather than failing, but
                            // duplicate SystemIds still throw from Add.
                            if (systemIdElement != null)
                            {
                                string helpId = sidebarHelpIds.InnerText;
                                _sidebarHelpIds.Add(systemIdElement.Value, helpId);
                            }
                        }
                    }

                    if (helpSection.Name == "Tooltips")
                    {
                        foreach (XmlNode tooltip in helpSection.SelectNodes("Tooltip"))
                        {
                            XmlNode systemIdElement = tooltip.Attributes.GetNamedItem("SystemId");
                            if (systemIdElement != null)
                            {
                                string helpId = tooltip.InnerText;
                                _tooltipHelpIds.Add(systemIdElement.Value, helpId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each container name to its per-State quick help IDs. It is filled only by Resume.
        /// </summary>
        private Dictionary<string, Dictionary<State, string>> _quickHelpIdLists;
        private Dictionary<string, string> _sidebarHelpIds;
        private Dictionary<string, string> _tooltipHelpIds;
    }
}
