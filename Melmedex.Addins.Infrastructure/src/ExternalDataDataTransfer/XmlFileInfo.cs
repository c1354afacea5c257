/*
 * Rewrites file references inside an XML document on disk so they point at newly imported
 * locations. UpdateXmlWhenArchive looks at each Location attribute on the FileData and SupportFile
 * elements. When that value is a key in the map, it stores a path relative to rootDirectory and
 * sets PathType to RootRelativePath. If anything changed, the first ExternalLoadData element gets
 * an ImportType of "By Reference" when it has none, the file is saved in place and IsModified is
 * set.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    public class XmlFileInfo
    {
        public bool IsModified;
        public string OriginalXmlPath { get; }
        public string CopiedXmlPath { get; }

        public XmlFileInfo(string xmlPath)
        {
            OriginalXmlPath = xmlPath;
            // A fresh GUID string for each instance, not derived from OriginalXmlPath.
            CopiedXmlPath = Guid.NewGuid().ToString();
            IsModified = false;
        }

        #region fields
        private const string ByReference = "By Reference";
        private const string ExternalLoadData = "ExternalLoadData";
        private const string FileData = "FileData";
        private const string Location = "Location";
        private const string ImportType = "ImportType";
        private const string PathType = "PathType";
        private const string RootRelativePath = "RootRelativePath";
        private const string SupportFile = "SupportFile";
        #endregion fields

        public void UpdateXmlWhenArchive(Dictionary<string, string> newlyImportedFileLocations, string rootDirectory)
        {
            string fileLocation = OriginalXmlPath;
            bool isUpdated = false;
            // A null path or an absent file leaves the document untouched and IsModified
            // unchanged.
            if (fileLocation == null || !File.Exists(fileLocation)) { return; }


            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as referenced DTDs.
            doc.XmlResolver = null;
            doc.Load(fileLocation);

            //update File Data
            XmlNodeList nodeList = doc.GetElementsByTagName(FileData);
            foreach (XmlNode node in nodeList)
            {
                string entity_path = node.Attributes?[Location]?.Value;
                // Matching is an exact key lookup on the Location text; elements without a
                // Location attribute are skipped.
                if (entity_path != null && newlyImportedFileLocations.ContainsKey(entity_path))
                {
                    node.Attributes[Location].Value = PathHelper.GetRelativePath(newlyImportedFileLocations[entity_path], rootDirectory);
                    ((XmlElement)node).SetAttribute(PathType, RootRelativePath);
                    // One match in either element kind is enough to trigger the save below.
                    isUpdated = true;
                }
            }

            //update Support File
            XmlNodeList supportFiles = doc.GetElementsByTagName(SupportFile);
            foreach (XmlNode node in supportFiles)
            {
                string supportFilePath = node.Attributes?[Location]?.Value;
                if (supportFilePath != null && newlyImportedFileLocations.ContainsKey(supportFilePath))
                {
                    node.Attributes[Location].Value = PathHelper.GetRelativePath(newlyImportedFileLocations[supportFilePath], rootDirectory);
                    ((XmlElement)node).SetAttribute(PathType, RootRelativePath);
                    isUpdated = true;
                }
            }

            if (isUpdated)
            {
                // Assumes the document holds at least one ExternalLoadData element; only the first
                // one is touched.
                XmlNode current = doc.GetElementsByTagName(ExternalLoadData)[0];
                // An existing ImportType value is kept; only a missing one is filled in.
                if (current.Attributes != null && current.Attributes[ImportType] == null)
                {
                    XmlNode attr = doc.CreateNode(XmlNodeType.Attribute, ImportType, "");
                    attr.Value = ByReference;

                    // Set the new node as the attribute of the current xml element
                    current.Attributes.SetNamedItem(attr);
                }

                // Saves over OriginalXmlPath itself; IsModified turns true only after this save
                // returns.
                doc.Save(fileLocation);
                IsModified = true;
            }

        }
    }
}
