/*
 * Collects the System elements under a parent XML node into a dictionary keyed by their Id
 * attribute. One SystemClass is built per element and reads its own child content through Resume.
 * Lookups by id return null for unknown ids, and Remove ignores absent ids.
 */
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions;
using System.Collections.Generic;

using System.Globalization;
using System.Xml;
using System;


namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    class Systems
    {
        private Dictionary<string, SystemClass> systems;

        internal Systems()
        {
            systems = new Dictionary<string, SystemClass>();
        }

        /// <summary>
        /// Builds a new list on each call, so callers can change it without affecting the
        /// dictionary. Its order follows Dictionary enumeration.
        /// </summary>
        internal IList<SystemClass> AsList
        {
            get
            {
                return new List<SystemClass>(systems.Values);
            }
        }

        internal void Resume(XmlNode parentNode)
        {
            foreach (XmlNode node in parentNode.SelectNodes("System"))
            {
                var attribs = node.Attributes;
                string id = attribs.GetNamedItem("Id").Value;
                string caption = attribs.GetNamedItem("Caption").Value;
                string image = attribs.GetNamedItem("Image").Value;
                string abbr = attribs.GetNamedItem("Abbreviation").Value;
                string sysTemplateId = attribs.GetNamedItem("SystemTemplateId").Value;
                // For the optional attributes, ValidationCode, LastComponent and FeatureFlag
                // default to empty, and Visible is true when absent or exactly "true". Beta and
                // Unsupported are true only for exactly "true", and showInToolboxByDefault becomes
                // false only for exactly "false". All of these comparisons are case-sensitive, so
                // "False" leaves showInToolboxByDefault true.
                string validationCode = attribs.GetNamedItem("ValidationCode") == null ? string.Empty : attribs.GetNamedItem("ValidationCode").Value;
                string toolboxGroup = attribs.GetNamedItem("ToolboxGroup").Value;
                bool showInToolboxByDefault = true;
                var showInToolboxByDefaultNode = attribs.GetNamedItem("ShowInToolboxByDefault");
                if (showInToolboxByDefaultNode != null && showInToolboxByDefaultNode.Value == "false")
                {
                    showInToolboxByDefault = false;
                }

                var beta = attribs.GetNamedItem("Beta") != null && attribs.GetNamedItem("Beta").Value.Equals("true");

                bool unsupported = (attribs.GetNamedItem("Unsupported") != null) && (attribs.GetNamedItem("Unsupported").Value.Equals("true"));

                var visible = (attribs.GetNamedItem("Visible") == null) || attribs.GetNamedItem("Visible").Value.Equals("true");

                var lastComponentName = (attribs.GetNamedItem("LastComponent") == null) ? string.Empty : attribs.GetNamedItem("LastComponent").Value;

                string flag = (attribs.GetNamedItem("FeatureFlag") == null) ? string.Empty : attribs.GetNamedItem("FeatureFlag").Value;

                var system = new SystemClass(id, caption, image, abbr, sysTemplateId, validationCode, toolboxGroup, showInToolboxByDefault, beta, unsupported, lastComponentName, null, visible, flag);

                // The new system reads its children before the duplicate check, so a repeated Id
                // is fully parsed before the exception is thrown.
                system.Resume(node);
                // A repeated Id throws DuplicateSystemElementsException, and the first system with
                // that Id stays in the dictionary.
                if (systems.ContainsKey(id))
                    throw new DuplicateSystemElementsException(string.Format(CultureInfo.CurrentCulture, "There are multiple system elements with the name attribute [{0}] in a system template. Please use unique names.", id));

                systems.Add(id, system);
            }
        }

        /// <summary>
        /// TryGetValue leaves result null when systemName is not a key, so callers must handle a
        /// null return.
        /// </summary>
        internal SystemClass System(string systemName)
        {
            SystemClass result = null;

            systems.TryGetValue(systemName, out result);

            return result;
        }

        internal void Remove(string systemName)
        {
            if (systems.ContainsKey(systemName))
            {
                systems.Remove(systemName);
            }
        }
    }
}
