/*
 * Rewrites the AdaptedEntityMap stored in the engineering data container, turning path-style keys
 * into a tagged key format. Visit descends into "Containers" and, for the matching "Container",
 * parses the map with Util.ConvertStringToDictionary. It then breaks each key into eight fields
 * with Util.SplitKey and rebuilds it as [typ], [mat], [prp], [tbl], optional [qual] and [var]
 * sections, followed by "::" and the original value. Fields that the entry's type calls for but
 * that are missing are reported through blocking error messages, and the entry is still written.
 * The rebuilt map replaces the old one under the same key.
 */
namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.Utilities;

    using Message = Melmedex.Core.Events.StandardMessageEvent;

    /// <summary>
    /// Migration for a a serialization change within EngineeringData for the key that represents a represent a material property.
    /// </summary>
    public class MigrationHandler_13_0_0_80 : MigrationHandlerBase
    {
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";

        private Dictionary<string, string> _RenamedDataObjects;

        /// <summary>clears internal project data identifiers</summary>
        public void ClearProjectDataIdentifiers()
        {
            this._ProjectDataIdentifiers.Clear();
        }

        /// <summary>holds collection of project data identifiers that are migrated</summary> 
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();

        public MigrationHandler_13_0_0_80() :
            base("Melmedex.EngineeringData.Commands.Addin:Qualifier_13_0_0_80")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("13.0.0.89");
            this.TargetFrameworkVersion = new System.Version("13.0.0.49073");
            this.PersistenceScope = PersistenceScope.Document;
            this.Description = "Engineering Data migration called for ";
            this._RenamedDataObjects = new Dictionary<string, string>();
            this._ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }

        /// <summary>
        /// Visitor overload.
        /// </summary>
        /// <param name="storage">The active writer.</param>
        /// <param name="context">The xml visitor context.</param>
        /// <returns>True to visit the children of the containers node, false for a container, otherwise the base result.</returns>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // Only "Containers" is descended into. Each "Container" is answered false so its
            // children are never visited, and any other node falls through to the base handler.
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                var containerTypeResult = storage.TryReadString("container-type");
                if (containerTypeResult.Success && containerTypeResult.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                {
                    this._RenamedDataObjects.Clear();

                    MethodResult<string> result = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    if (result.Success)
                    {
                        StringBuilder sbEntry = new StringBuilder();
                        // Entries are rebuilt in dictionary enumeration order. Duplicate keys from
                        // the stored map have already been reported and dropped by
                        // ConvertStringToDictionary.
                        foreach (var entry in Util.ConvertStringToDictionary(result.ResultObject))
                        {
                            // The separator goes only between entries, so the result neither
                            // starts nor ends with "$$". Every entry writes at least its [typ]
                            // section, so the length is non-zero from the second entry on.
                            if (sbEntry.Length > 0)
                            {
                                sbEntry.Append("$$");
                            }

                            // Example: key
                            // "MaterialPropertyData:/Steel\Density\Table[Iso]{Elastic}(Set1)" with
                            // value "42" becomes
                            // "[typ]MaterialPropertyData[/typ][mat]Steel[/mat][prp]Density[/prp][tbl]Table[qual]…[/qual][/tbl]::42".
                            // Before encoding, the qualifier row is "Definition
                            // Method::Iso$$Behavior::Elastic$$Data Set::Set1".
                            var splits = Util.SplitKey(entry.Key);

                            sbEntry.Append("[typ]");
                            sbEntry.Append(splits[(int)Util.DataEnum.Type]);
                            sbEntry.Append("[/typ]");


                            sbEntry.Append("[mat]");
                            sbEntry.Append(splits[(int)Util.DataEnum.Material]);
                            sbEntry.Append("[/mat]");

                            // An entry with no property ends after [mat] unless its type calls for
                            // a property. The test uses Contains, so a "MaterialPropertyData" type
                            // also counts as needing one.
                            if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.Property]) && !splits[(int)Util.DataEnum.Type].Contains("MaterialProperty"))
                            {
                                sbEntry.Append("::");
                                sbEntry.Append(entry.Value);
                                continue;
                            }
                            else if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.Property]))
                            {
                                string incompleteMapping = Melmedex.Core.Locale.Message.Format("Engineering Data has found an error in the project file.  The material property {0} was missing information.   The material {1} should be reviewed for incorrect data.", splits[(int)Util.DataEnum.Property], splits[(int)Util.DataEnum.Material]);

                                Message migrationMessage = new Message(MessageType.Error, "EngData Project Corrupt", "EngineeringData", incompleteMapping.ToString());
                                EventManager.FrameworkInstance.PublishAndWait(migrationMessage);
                            }

                            sbEntry.Append("[prp]");
                            sbEntry.Append(splits[(int)Util.DataEnum.Property]);
                            sbEntry.Append("[/prp]");
                            // The same rule one level down: an entry whose type does not contain
                            // "MaterialPropertyData" stops after [prp] when it has no table name.
                            if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.PropertyData]) && !splits[(int)Util.DataEnum.Type].Contains("MaterialPropertyData"))
                            {
                                sbEntry.Append("::");
                                sbEntry.Append(entry.Value);
                                continue;
                            }
                            else if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.PropertyData]))
                            {
                                string incompleteMapping = Melmedex.Core.Locale.Message.Format("Engineering Data has found an error in the project file.  The material property {0} was missing information.   The material {1} should be reviewed for incorrect data.", splits[(int)Util.DataEnum.Property], splits[(int)Util.DataEnum.Material]);

                                Message migrationMessage = new Message(MessageType.Error, "EngData Project Corrupt", "EngineeringData", incompleteMapping.ToString());
                                EventManager.FrameworkInstance.PublishAndWait(migrationMessage);
                            }

                            sbEntry.Append("[tbl]");
                            sbEntry.Append(splits[(int)Util.DataEnum.PropertyData]);
                            // A [qual] section is written only when at least one of the three
                            // qualifier fields from SplitKey is present; otherwise [tbl] holds
                            // just the table name.
                            if (!string.IsNullOrEmpty(splits[(int)Util.DataEnum.DefinitionMethod]) ||
                                !string.IsNullOrEmpty(splits[(int)Util.DataEnum.Behavior]) ||
                                !string.IsNullOrEmpty(splits[(int)Util.DataEnum.DataSet]))
                            {
                                sbEntry.Append("[qual]");
                                StringBuilder sbQualifierRow = new StringBuilder();

                                // Qualifiers are written as name::value pairs with "$$" between
                                // them, in a fixed order: Definition Method, Behavior, Data Set,
                                // then the extra source pair below.
                                if (!string.IsNullOrEmpty(splits[(int)Util.DataEnum.DefinitionMethod]))
                                {
                                    sbQualifierRow.Append("Definition Method");
                                    sbQualifierRow.Append("::");
                                    sbQualifierRow.Append(splits[(int)Util.DataEnum.DefinitionMethod]);
                                }
                                if (!string.IsNullOrEmpty(splits[(int)Util.DataEnum.Behavior]))
                                {
                                    if (sbQualifierRow.Length > 0)
                                    {
                                        sbQualifierRow.Append("$$");
                                    }

                                    sbQualifierRow.Append("Behavior");
                                    sbQualifierRow.Append("::");
                                    sbQualifierRow.Append(splits[(int)Util.DataEnum.Behavior]);
                                }
                                if (!string.IsNullOrEmpty(splits[(int)Util.DataEnum.DataSet]))
                                {
                                    if (sbQualifierRow.Length > 0)
                                    {
                                        sbQualifierRow.Append("$$");
                                    }
                                    sbQualifierRow.Append("Data Set");
                                    sbQualifierRow.Append("::");
                                    sbQualifierRow.Append(splits[(int)Util.DataEnum.DataSet]);
                                }

                                // The extra "source" qualifier is added only for the exact
                                // property "Kinematic Hardening" with definition method
                                // "Chaboche", compared case-sensitively.
                                if (splits[(int)Util.DataEnum.Property] == "Kinematic Hardening" && splits[(int)Util.DataEnum.DefinitionMethod]=="Chaboche")                           
                                { 
                                    if (sbQualifierRow.Length > 0)
                                    {
                                        sbQualifierRow.Append("$$");
                                    }

                                    sbQualifierRow.Append("source");
                                    sbQualifierRow.Append("::");
                                    sbQualifierRow.Append("Samcef");
                                }




                                // The row uses "::" and "$$", the same separators that divide the
                                // whole map and its entries. It is passed through
                                // Separator.EncodeString before being placed between the tags.
                                sbEntry.Append(Melmedex.EngineeringData.Core.Util.Separator.EncodeString(sbQualifierRow.ToString()));
                                sbEntry.Append("[/qual]");

                            }
                            sbEntry.Append("[/tbl]");

                            // After [/tbl], an entry with no variable whose type does not contain
                            // "MaterialVariable" ends with its value. All other entries get a
                            // [var] section, with an error published first if the variable is
                            // missing.
                            if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.Variable]) && !splits[(int)Util.DataEnum.Type].Contains("MaterialVariable"))
                            {
                                sbEntry.Append("::");
                                sbEntry.Append(entry.Value);
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(splits[(int)Util.DataEnum.Variable]))
                                {
                                    string incompleteMapping = Melmedex.Core.Locale.Message.Format("Engineering Data has found an error in the project file.  The material property {0} was missing information.   The material {1} should be reviewed for incorrect data.", splits[(int)Util.DataEnum.Property], splits[(int)Util.DataEnum.Material]);

                                    Message migrationMessage = new Message(MessageType.Error, "EngData Project Corrupt", "EngineeringData", incompleteMapping.ToString());
                                    EventManager.FrameworkInstance.PublishAndWait(migrationMessage);
                                }

                                sbEntry.Append("[var]");
                                sbEntry.Append(splits[(int)Util.DataEnum.Variable]);
                                sbEntry.Append("[/var]");
                                sbEntry.Append("::");
                                sbEntry.Append(entry.Value);
                            }
                        }

                        // The old value is deleted before the rebuilt string is written under the
                        // same key. A container without a map is left as it is.
                        storage.DeleteValue(ADAPTED_ENTITY_MAP);
                        storage.WriteString(ADAPTED_ENTITY_MAP, sbEntry.ToString());
                    }
                }
                return false; //no need to visit the children of this container.   
            }

            return base.Visit(storage, context);
        }

        /// <summary>
        /// Parses the map format from before this migration: "key::value" entries separated by
        /// "$$", with keys shaped "Type:/Material\Property\Table[definition method]{behavior}(data
        /// set)\Variable".
        /// </summary>
        internal static class Util
        {

            /// <summary>
            /// These are slot indices into the eight-element array that SplitKey returns, so the
            /// array length there must stay equal to the number of members here.
            /// </summary>
            internal enum DataEnum
            {
                Type,
                Material,
                Property,
                PropertyData,
                Variable,
                DefinitionMethod,
                Behavior,
                DataSet
            }
            /// <summary>Convert string to dictionary.</summary>
            /// <param name="dictionaryString">Dictionary as a string.</param>
            /// <returns>Dictionary representation.</returns>
            internal static Dictionary<string, string> ConvertStringToDictionary(string dictionaryString)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();

                // Both splits drop empty pieces, so "a::1$$$$b::2" yields two entries. An entry
                // such as "a::1::x" trips the assert, keeps "1" as its value and ignores "x".
                string[] splits = dictionaryString.Split(new string[] { "$$" }, System.StringSplitOptions.RemoveEmptyEntries);
                string[] keySplit = { "::" };

                foreach (string entry in splits)
                {
                    // An entry whose value is empty yields a single part, which trips the assert
                    // and is then stored with an empty value.
                    string[] entrySplit = entry.Split(keySplit, StringSplitOptions.RemoveEmptyEntries);
                    DebugAssertHelper.Assert(entrySplit.Length == 2);
                    // On a duplicate key the first value wins. The later entry is reported through
                    // a blocking error message and left out of the result.
                    if (dict.ContainsKey(entrySplit[0]))
                    {
                        string duplicateKeyMapping = Melmedex.Core.Locale.Message.Format("Engineering Data has found an error in the project file.  The internal project identifier {0} was duplicated.   The materials should be reviewed for incorrect data.", entrySplit[0]);

                        Message migrationMessage = new Message(MessageType.Error, "EngData Project Corrupt", "EngineeringData", duplicateKeyMapping.ToString());
                        EventManager.FrameworkInstance.PublishAndWait(migrationMessage);
                    }
                    else
                    {
                        dict.Add(entrySplit[0], entrySplit.Length > 1 ? entrySplit[1] : string.Empty);
                    }
                }

                return dict;
            }

            /// <summary>
            /// Splits the entities of an entity map key
            /// </summary>
            /// <param name="key">dictionary key</param>
            /// <returns>array containing type, material name, property name and data (each ones a blank string if not present</returns>
            internal static string[] SplitKey(string key)
            {
                string[] firstSplit = { ":/" };
                // The key is split on ":/" into the type and a backslash path. The path's part
                // count, 1 to 4, decides which of material, property, table and variable are
                // filled; every slot not filled stays an empty string.
                var splits = key.Split(firstSplit, StringSplitOptions.RemoveEmptyEntries);
                DebugAssertHelper.Assert(splits.Length == 2);
                string[] retVal = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                retVal[(int)DataEnum.Type] = splits[0];

                string[] deeperSplit = { @"\" };
                var sub = splits[1].Split(deeperSplit, StringSplitOptions.RemoveEmptyEntries);
                int subCount = sub.Length;
                switch (subCount)
                {
                    case 1:
                        retVal[(int)DataEnum.Material] = sub[0];
                        break;
                    case 2:
                        retVal[(int)DataEnum.Material] = sub[0];
                        retVal[(int)DataEnum.Property] = sub[1];
                        break;
                    case 3:
                        retVal[(int)DataEnum.Material] = sub[0];
                        retVal[(int)DataEnum.Property] = sub[1];
                        {
                            // The table part is peeled from the end: "(…)" gives the data set,
                            // then "{…}" the behavior, then "[…]" the definition method, each cut
                            // taken at that bracket in the original text. Example for
                            // "Table[Iso]{Elastic}(Set1)": '(' at 19 and ')' at 24 give
                            // Substring(19,5), "(Set1", trimmed to "Set1". '{' at 10 and '}' at 18
                            // give "Elastic", '[' at 5 and ']' at 9 give "Iso", and the table name
                            // left is "Table".
                            string temp = sub[2];
                            string tempValue = temp;
                            if (tempValue.Contains("("))
                            {
                                int idxStart = tempValue.IndexOf('(');
                                int idxEnd = tempValue.IndexOf(')') - idxStart;
                                retVal[(int)DataEnum.DataSet] = tempValue.Substring(idxStart, idxEnd).Trim(new char[] { '(', ')' });
                                tempValue = temp.Substring(0, idxStart);
                            }

                            if (tempValue.Contains("{"))
                            {
                                int idxStart = tempValue.IndexOf('{');
                                int idxEnd = tempValue.IndexOf('}') - idxStart;
                                retVal[(int)DataEnum.Behavior] = tempValue.Substring(idxStart, idxEnd).Trim(new char[] { '{', '}' });
                                tempValue = temp.Substring(0, idxStart);
                            }

                            if (tempValue.Contains("["))
                            {
                                int idxStart = temp.IndexOf('[');
                                int idxEnd = temp.IndexOf(']') - idxStart;
                                retVal[(int)DataEnum.DefinitionMethod] = temp.Substring(idxStart, idxEnd).Trim(new char[] { '[', ']' });
                                tempValue = temp.Substring(0, idxStart);
                            }

                            retVal[(int)DataEnum.PropertyData] = tempValue;
                        }
                        break;
                    // The table part is parsed the same way as with three parts, and the fourth
                    // part is stored as the variable.
                    case 4:
                        retVal[(int)DataEnum.Material] = sub[0];
                        retVal[(int)DataEnum.Property] = sub[1];
                        {
                            string temp = sub[2];
                            string tempValue = temp;
                            if (tempValue.Contains("("))
                            {
                                int idxStart = tempValue.IndexOf('(');
                                int idxEnd = tempValue.IndexOf(')') - idxStart;
                                retVal[(int)DataEnum.DataSet] = tempValue.Substring(idxStart, idxEnd).Trim(new char[] { '(', ')' });
                                tempValue = temp.Substring(0, idxStart);
                            }

                            if (tempValue.Contains("{"))
                            {
                                int idxStart = tempValue.IndexOf('{');
                                int idxEnd = tempValue.IndexOf('}') - idxStart;
                                retVal[(int)DataEnum.Behavior] = tempValue.Substring(idxStart, idxEnd).Trim(new char[] { '{', '}' });
                                tempValue = temp.Substring(0, idxStart);
                            }

                            if (tempValue.Contains("["))
                            {
                                int idxStart = temp.IndexOf('[');
                                int idxEnd = temp.IndexOf(']') - idxStart;
                                retVal[(int)DataEnum.DefinitionMethod] = temp.Substring(idxStart, idxEnd).Trim(new char[] { '[', ']' });
                                tempValue = temp.Substring(0, idxStart);
                            }
                            retVal[(int)DataEnum.PropertyData] = tempValue;
                            retVal[(int)DataEnum.Variable] = sub[3];
                            break;
                        }

                    // A path with no parts or more than four trips the debug assert and returns
                    // only the type, with all other slots empty.
                    default:
                        DebugAssertHelper.Assert(false);
                        break;
                }
                                

                return retVal;
            }
        }
    }
}
