using System.Collections.Generic;


using System.Xml;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    /// <summary>
    /// This class represents transfers.
    /// </summary>
    class TransferCell
    {
        public TransferCell() { }
        /// <summary>
        /// The copy gets its own ExposedTypes list, so adding types to one transfer does not change
        /// the other.
        /// </summary>
        public TransferCell(TransferCell transferCell)
        {
            systemName = transferCell.SystemName;
            userName = transferCell.UserName;
            exposedTypes = new List<string>(transferCell.ExposedTypes);
            createCommand = transferCell.CreateCommand;
            showInUI = transferCell.ShowInUI;
        }

        private string systemName;
        /// <summary>
        /// Gets a string containing the System name that this TransferCell refers to.
        /// </summary>
        /// <value>A string.</value>
        public string SystemName { get { return systemName; } }

        private string userName;
        /// <summary>
        /// Gets a localized string containing the user-defined name for this transfer.
        /// </summary>
        /// <value>A string.</value>
        public string UserName { get { return userName; } }

        private List<string> exposedTypes = new List<string>();
        /// <summary>
        /// Gets the list of data types that this transfer translates.
        /// </summary>
        public List<string> ExposedTypes { get { return exposedTypes; } }

        private string createCommand;

        public string CreateCommand { get { return createCommand; } }
        private bool showInUI = true;
        /// <summary>
        /// Gets a Boolean that indicates whether the transfer should be exposed to the toolbox.
        /// </summary>
        /// <value><c>true</c> If the transfer should be shown in the toolbox, <c>false</c> otherwise.</value>
        public bool ShowInUI { get { return showInUI; } }

        /// <summary>
        /// Reads one transfer element; SystemName, UserName and CreateCommand must be present or
        /// this throws NullReferenceException.
        /// </summary>
        internal void Resume(XmlNode childNode)
        {
            XmlAttribute attrib = childNode.Attributes["SystemName"];
            systemName = attrib.Value;

            if (childNode.Attributes["ShowInUI"] != null)
            {
                // Only the exact text "False" hides the transfer; "false" or other values leave it
                // shown.
                if (childNode.Attributes["ShowInUI"].Value == "False")
                {
                    showInUI = false;
                }
            }

            XmlNode childNode2 = childNode.SelectSingleNode("UserName");
            userName = childNode2.InnerText;

            childNode2 = childNode.SelectSingleNode("CreateCommand");
            createCommand = childNode2.InnerText;

            foreach (XmlNode subNode in childNode.SelectNodes("ExposedTypes/ExposedType"))
            {
                // Types are appended, so calling Resume twice on one instance doubles the list.
                exposedTypes.Add(subNode.InnerText);
            }
        }
    }
}
