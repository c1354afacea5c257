/*
 * Suppresses material properties, or single data objects inside them, in an engineering data
 * container according to an XML file. Execute checks that the add-in is initialized and the source
 * file exists, resolves the container, and takes its write lock. Under that lock it runs
 * SuppressedProperties and then marks the container as populated. SuppressedProperties reads each
 * Suppress element of the XML. It resolves a material, a property and optionally a qualified data
 * object, then passes the matching data reference to the suppression utility.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using System.Xml;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public partial class SuppressMaterialProperties : ICommand
    {
        /// <summary>
        /// Identifies the engineering data container whose library is searched for the named
        /// materials.
        /// </summary>
        [Parameter]
        public DataContainerReference EngDataContainer;

        /// <summary>
        /// Path of the XML file listing what to suppress; a path that does not exist makes the
        /// command a no-op.
        /// </summary>
        [Parameter]
        public string Source;

        /// <summary>
        /// The method that is executed when the command is called.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (Addin.hasInitialized == false)
                return;

            if (!File.Exists(Source))
                return;

            var container = Util.GetEDContainer(context.Project, EngDataContainer, false);
            // An unresolved container ends the command without touching the file's contents.
            if (container == null)
                return;
            using (LockHelper.ContainerWriteLock(context, container.ContainerReference))
            {
                SuppressedProperties(Source, context, container);
                // Populated is set only after all suppressions are applied and before the lock is
                // released.
                container.Populated = true;
            }
        }

        #region Private methods
        //Suppress list of properties based on xml input file.
        //This is used when "Suppress" method is used with "Source" parameter
        internal static void SuppressedProperties(string source, IFullContext context, EDContainer edcontainer)
        {
            // The existence check is repeated because this internal method can be called without
            // Execute.
            if (!File.Exists(source))
                return;
            XmlDocument doc = new XmlDocument();
            // With no resolver, the XML loader does not fetch external DTDs or entities referenced
            // by the file.
            doc.XmlResolver = null;
            doc.Load(source);
            // Only Suppress elements that are direct children of the root element are read.
            XmlNodeList nodeList = doc.DocumentElement.SelectNodes("./Suppress");
            IMaterial matr = null;
            IMaterialProperty matProp = null;
            if (nodeList == null)
                return;
            foreach (XmlNode node in nodeList)
            {
                // Each Suppress element must contain MaterialName and PropertyName children; if
                // either is absent, SelectSingleNode returns null and reading InnerText throws.
                var MaterialName = node.SelectSingleNode("./MaterialName").InnerText;
                var PropertyName = node.SelectSingleNode("./PropertyName").InnerText;
                // An unknown material or a property type the material lacks skips that entry and
                // moves on to the next.
                matr = edcontainer.Library.GetMaterialByName(MaterialName);
                if (matr == null)
                    continue;
                matProp = matr.GetPropertyByType(PropertyName);
                if (matProp == null)
                    continue;
                DataReference propDataReference = null;

                XmlNode ePropertyDataName = node.SelectSingleNode("./PropertyDataName");
                if (ePropertyDataName == null)
                {
                    //if <PropertyDataName> is not specified, suppress whole property object 
                    propDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(matProp);
                }
                else
                {
                    //if <PropertyDataName> is specified, suppress suppress that particular data object
                    var name = ePropertyDataName.InnerText;
                    // Missing DefinitionMethod or Behavior elements leave these as empty strings,
                    // and those are still passed to the qualifier collection.
                    string definitionMethod = string.Empty;
                    string behavior = string.Empty;
                    XmlNode eDefinitionMethod = node.SelectSingleNode("./DefinitionMethod");
                    if (eDefinitionMethod != null)
                        definitionMethod = eDefinitionMethod.InnerText;
                    XmlNode eBehavior = node.SelectSingleNode("./Behavior");
                    if (eBehavior != null)
                        behavior = eBehavior.InnerText;

                    // The data object is matched by name together with the qualifiers; no match
                    // skips the entry.
                    IMaterialPropertyData dataObj = matProp.GetMaterialPropertyDataByQualifier(name, QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior));
                    if (dataObj == null)
                        continue;

                    // The found data object is cast to IVariableTable to obtain its data
                    // reference, so it must implement that interface.
                    propDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference((IVariableTable)dataObj);
                }

                // The true argument is passed to the suppression utility for every matched
                // reference, whether it is a whole property or a single data object.
                if (propDataReference != null)
                    Util.SuppressEntity(context, propDataReference, true);
            }
        }
        #endregion

        public void Redo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Undo(IFullContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
