/*
 * Rewrites, during project migration, the stored entity map of each Engineering Data container, so
 * that creep models in a fixed list carry a unit-system qualifier in place of a single length
 * unit. Visit is called for each storage node. It lets the walk descend through "Containers", does
 * all its work on a matching "Container", and then stops descent there. The map is split on "$$",
 * and each listed creep entry has the body between its "[qual]" tags decoded, remapped and
 * re-encoded in place. The joined result replaces the old value under the same key. The nested
 * Util helpers parse map strings and keys into parts, and Visit does not call them.
 */
using System;
using Melmedex.Utilities;
using Melmedex.Core.Persistence;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System.Text;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Migration step that turns the creep "Reference Length Unit" qualifier into a combined
    /// length, time, temperature and force unit system, for the creep models listed here.
    /// </summary>
    public class MigrationHandler_14_5_0_245 : MigrationHandlerBase
    {
        #region Constructor
        /// <summary>
        /// Each instance starts with empty rename and identifier collections. The dictionary built
        /// here replaces the one from the field initializer.
        /// </summary>
        public MigrationHandler_14_5_0_245()
            : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_14_5_0_245")
        {
            TargetPersistableModelVersion = Melmedex.EngineeringData.Utilities.VersionUtils.StringToVersion("14.5.0.245");
            TargetFrameworkVersion = new Version("14.5.375.0");
            PersistenceScope = PersistenceScope.Project;
            Description = "Engineering Data migration called for ";
            _RenamedDataObjects = new Dictionary<string, string>();
            _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }
        #endregion

        #region Visitor Pattern


       /// <summary>
       /// This field is shadowed by the local list of the same name in Visit, so the local list is
       /// the one used.
       /// </summary>
       List<string> creepPropNames = new List<string>()
        {
            "Strain Hardening",
            "Time Hardening",
            "Generalized Exponential",
            "Generalized Graham",
            "Generalized Blackburn",
            "Modified Time Hardening",
            "Modified Strain Hardening",
            "Generalized Garofalo",
            "Exponential Form",
            "Norton",
            "Combined Time Hardening",
            "Rational Polynomial",
            "Generalized Time Hardening"
        };
       /// <summary>
       /// Being public and static, one map is shared by every instance and starts empty.
       /// </summary>
       public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>();
        /// <summary>
        /// Returns true for "Containers" so every child is visited. Returns false for every
        /// "Container", whether or not it was rewritten, so nothing below it is visited. All other
        /// nodes go to the base class.
        /// </summary>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                MethodResult<string> type = storage.TryReadString("container-type");
                if (type.Success)
                {
                    // Containers of any other type are skipped without being read, but still stop
                    // descent.
                    if (type.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                    {
                        // Cleared once for each matching container, so nothing recorded for one
                        // container carries into the next.
                        _RenamedDataObjects.Clear();
                        List<string> creepPropNames = new List<string>()
                        {
                            "Strain Hardening",
                            "Time Hardening",
                            "Generalized Exponential",
                            "Generalized Graham",
                            "Generalized Blackburn",
                            "Modified Time Hardening",
                            "Modified Strain Hardening",
                            "Generalized Garofalo",
                            "Exponential Form",
                            "Norton",
                            "Combined Time Hardening",
                            "Rational Polynomial",
                            "Generalized Time Hardening"
                        };

                        // get the ProjectData from the persisted data
                        MethodResult<string> Data = storage.TryReadString(ADAPTED_ENTITY_MAP);
                        // A container without a stored map is left untouched, and nothing is
                        // deleted or written for it.
                        if (Data.Success)
                        {
                            string entityString = Data.ResultObject;
                            string delimiter1 = "$$";
                            // The map is rebuilt one "$$" entry at a time. Every entry is written
                            // back followed by "$$", so a trailing delimiter is always added.
                            // Empty entries are dropped by the split.
                            string[] entities = entityString.Split(new string[1] { delimiter1 }, StringSplitOptions.RemoveEmptyEntries);

                            StringBuilder updatedEntityString = new StringBuilder();
                            foreach (string entity in entities)
                            {
                                // These are reset for every entry, so a match in one entry never
                                // carries into the next.
                                bool entityRequiresUpdate = false;
                                int indexOfPropStart = 0;
                                int createPropStart = 0;
                                int indexOfQualStart = 0;
                                int qualLength = 0;
                                string propertyName;
                                // The property name is the text between the first "[prp]" and the
                                // next "[/prp]". The offset 5 is the length of "[prp]".
                                if (entity.Contains("[prp]") && entity.Contains("[/prp]"))
                                {
                                    indexOfPropStart = entity.IndexOf("[prp]", 0);
                                    createPropStart = entity.IndexOf("[/prp]", indexOfPropStart + 5);
                                    // For "[prp]Norton[/prp]", the opening tag is at 0 and the
                                    // closing tag at 11, so Substring(5, 11 - 0 - 5 = 6) gives
                                    // "Norton". The closing tag is searched only after the opening
                                    // one.
                                    propertyName = entity.Substring(indexOfPropStart + 5, createPropStart - indexOfPropStart - 5);
                                    for (int i = 0; i < creepPropNames.Count; i++)
                                    {
                                        // The match is exact and case sensitive. Only the listed
                                        // creep models are rewritten.
                                        if (propertyName == creepPropNames[i])
                                        {
                                            entityRequiresUpdate = true;
                                            break;
                                        }
                                    }
                                }
                                if (entityRequiresUpdate)
                                {
                                    // A listed creep entry that lacks either qualifier tag is
                                    // copied unchanged through the else branch below.
                                    if (entity.Contains("[qual]") && entity.Contains("[/qual]"))
                                    {
                                        indexOfQualStart = entity.IndexOf("[qual]", 0);
                                        // Despite its name, qualLength holds the index of
                                        // "[/qual]", not a length. The offset 6 is the length of
                                        // "[qual]".
                                        qualLength = entity.IndexOf("[/qual]", indexOfQualStart + 6);
                                        // For example, if "[qual]" starts at 20 and "[/qual]" is
                                        // found at 30, the body starts at 26 and its length is 30
                                        // - 20 - 6 = 4.
                                        string replacementString = entity.Substring(indexOfQualStart + 6, qualLength - indexOfQualStart - 6);
                                        string sep1 = "%:%:";
                                        QualifierClass updatedQualifier = new QualifierClass();
                                        // The qualifier body has the form
                                        // name%:%:selected[%:%:options]. Each token is decoded
                                        // before it is compared.
                                        string[] tokens = replacementString.Split(new string[] { sep1 }, StringSplitOptions.RemoveEmptyEntries);

                                        // The name token must exist. An empty body gives no
                                        // tokens, and indexing them would throw.
                                        updatedQualifier.Name = Melmedex.EngineeringData.Core.Util.Separator.DecodeString(tokens[0]);
                                        // Only this exact qualifier name is renamed. Other
                                        // qualifiers on the same property keep their name, but
                                        // their values are still mapped below.
                                        if (updatedQualifier.Name == "Reference Length Unit")
                                            updatedQualifier.Name = "Reference Units (Length, Time, Temperature, Force)";
                                        // The selected value is the second token, so the body must
                                        // hold at least a name and a selection. The selection is
                                        // mapped even when the qualifier kept its old name.
                                        updatedQualifier.Qualification = Melmedex.EngineeringData.Core.Util.Separator.DecodeString(tokens[1]);
                                        // Maps a length unit to a coherent unit system. For
                                        // example, "mm" becomes "mm, s, K, tonne mm s^-2", since a
                                        // tonne times mm per s² makes a consistent force. Unknown
                                        // values are left unchanged.
                                        switch (updatedQualifier.Qualification)
                                        {
                                            case "m":
                                                updatedQualifier.Qualification = "m, s, K, N";
                                                break;
                                            case "cm":
                                                updatedQualifier.Qualification = "cm, s, K, dyne";
                                                break;
                                            case "mm":
                                                updatedQualifier.Qualification = "mm, s, K, tonne mm s^-2";
                                                break;
                                            case "um":
                                                updatedQualifier.Qualification = "um, s, K, uN";
                                                break;
                                            case "ft":
                                                updatedQualifier.Qualification = "ft, s, R, slug ft s^-2";
                                                break;
                                            case "in":
                                                updatedQualifier.Qualification = "in, s, R, slinch in s^-2";
                                                break;
                                            default:
                                                break;
                                        }
                                        // The options are stored as a single token joined by ",,".
                                        // Option values that are not known are dropped rather than
                                        // copied across.
                                        if (tokens.Length == 3)
                                        {
                                            // Options are read only when there are exactly three
                                            // tokens. With more, the options are skipped entirely
                                            // and the new qualifier has none from this step. For
                                            // example, "m,,mm,,km" yields "m, s, K, N" and "mm, s,
                                            // K, tonne mm s^-2", and "km" is dropped.
                                            string qualifications = Melmedex.EngineeringData.Core.Util.Separator.DecodeString(tokens[2]);
                                            foreach (string token in qualifications.Split(new string[] { ",," }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                switch (token)
                                                {
                                                    case "m":
                                                        updatedQualifier.QualificationOptions.Add("m, s, K, N");
                                                        break;
                                                    case "cm":
                                                        updatedQualifier.QualificationOptions.Add("cm, s, K, dyne");
                                                        break;
                                                    case "mm":
                                                        updatedQualifier.QualificationOptions.Add("mm, s, K, tonne mm s^-2");
                                                        break;
                                                    case "um":
                                                        updatedQualifier.QualificationOptions.Add("um, s, K, uN");
                                                        break;
                                                    case "ft":
                                                        updatedQualifier.QualificationOptions.Add("ft, s, R, slug ft s^-2");
                                                        break;
                                                    case "in":
                                                        updatedQualifier.QualificationOptions.Add("in, s, R, slinch in s^-2");
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        // The old qualifier body is cut out and the re-encoded one
                                        // is inserted at the same offset, so the surrounding tags
                                        // and the rest of the entry stay unchanged.
                                        string entityWithoutQualifier = entity.Remove(indexOfQualStart + 6, qualLength - indexOfQualStart - 6);
                                        // The whole rebuilt qualifier text is encoded as one
                                        // string, whereas reading decoded each token on its own.
                                        string encodedQualifier = Melmedex.EngineeringData.Core.Util.Separator.EncodeString(updatedQualifier.ToString());
                                        // The removal and the insertion use the same offset,
                                        // indexOfQualStart + 6. In the earlier example, four
                                        // characters at 26 are removed and the encoded body is
                                        // inserted at 26.
                                        string updatedEntity = entityWithoutQualifier.Insert(indexOfQualStart + 6, encodedQualifier);
                                        updatedEntityString.Append(updatedEntity);
                                    }
                                    else
                                    {
                                        // The entry is a listed creep model but has no qualifier
                                        // to rewrite.
                                        updatedEntityString.Append(entity);
                                    }
                                }
                                else
                                {
                                    // Entries whose property is not in the list, or that have no
                                    // property tags, pass through unchanged.
                                    updatedEntityString.Append(entity);
                                }
                                // This runs for every entry, copied or rewritten, so the entry
                                // count and order in the map are kept.
                                updatedEntityString.Append(delimiter1);
                            }

                            // The old value is deleted before the rebuilt map is written back
                            // under the same key.
                            storage.DeleteValue(ADAPTED_ENTITY_MAP);
                            // The rebuilt map replaces the old one even when no entry changed.
                            storage.WriteString(ADAPTED_ENTITY_MAP, updatedEntityString.ToString());

                        }
                    }
                }
                // Descent stops at every Container, whether or not its map was read.
                return false;
            }
            // Nodes other than the two handled names get the base class's default visiting.
            return base.Visit(storage, context);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Starts empty and is emptied only through ClearProjectDataIdentifiers.
        /// </summary>
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        public void ClearProjectDataIdentifiers()
        {
            _ProjectDataIdentifiers.Clear();
        }
        /// <summary>
        /// Compared for exact equality with the "container-type" value read in Visit.
        /// </summary>
        private const String EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const String EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        /// <summary>
        /// The key that Visit reads, deletes and then writes back.
        /// </summary>
        private const String ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const String SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";
        private Dictionary<string, string> _RenamedDataObjects;
        #endregion

        #region Util
        /// <summary>
        /// Helpers for pulling apart serialized map strings and their keys.
        /// </summary>
        internal static class Util
        {
            /// <summary>
            /// The order of the members gives the slot indices in the array returned by SplitKey,
            /// from Type at 0 to DataSet at 7.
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
            /// <summary>
            /// Parses a map serialized as "key::value$$key::value". For a duplicate key the first
            /// value is kept and the user is warned.
            /// </summary>
            internal static Dictionary<string, string> ConvertStringToDictionary(string dictionaryString)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // Empty pieces between doubled delimiters, or after a trailing "$$" such as Visit
                // writes, are dropped.
                string[] pairs = dictionaryString.Split(new string[1] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pair in pairs)
                {
                    // A pair like "a::b::c" splits into three pieces, and only the first two are
                    // used. A pair with no "::" leaves one piece, so in release builds the Add
                    // below throws on index 1.
                    string[] keyValuePair = pair.Split(new string[1] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    DebugAssertHelper.Assert(keyValuePair.Length == 2);
                    if (dictionary.ContainsKey(keyValuePair[0]))
                    {
                        string WarningMessage = Message.Format("Engineering Data has found an error in the project file.  The internal project identifier {0} was duplicated.   The materials should be reviewed for incorrect data.", keyValuePair[0]);
                        Melmedex.Core.Events.StandardMessageEvent WarningEvent = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "EngData Project Corrupt", "EngineeringData", WarningMessage.ToString(), null);
                        // This blocks until the warning has been handled, so parsing pauses once
                        // for each duplicate.
                        Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(WarningEvent);
                    }
                    else
                    {
                        dictionary.Add(keyValuePair[0], keyValuePair[1]);
                    }
                }
                return dictionary;
            }
            /// <summary>
            /// Splits "Type:/Material\Property\Name\Behavior" into eight slots indexed by DataEnum.
            /// Within the name, the suffixes "(set)", "{var}" and "[method]" are removed in that
            /// order.
            /// </summary>
            internal static string[] SplitKey(string key)
            {
                // The key must contain ":/". Without it, split1 has one element and reading
                // split1[1] below throws. With more than one ":/", the parts after the second are
                // ignored.
                string[] main = new string[1] { ":/" };
                string[] split1 = key.Split(main, StringSplitOptions.RemoveEmptyEntries);
                DebugAssertHelper.Assert(split1.Length == 2);
                string[] orderedNames = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                orderedNames[(int)DataEnum.Type] = split1[0];
                string[] sep = new string[1] { "\\" };
                // Empty parts are dropped, so a doubled backslash does not create an empty slot,
                // and the part count picks the case below.
                string[] typeInfos = split1[1].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                switch (typeInfos.Length)
                {
                    case 1:
                        orderedNames[(int)DataEnum.Material] = typeInfos[0];
                        break;
                    case 2:
                        orderedNames[(int)DataEnum.Material] = typeInfos[0];
                        orderedNames[(int)DataEnum.Property] = typeInfos[1];
                        break;
                    case 3:
                        orderedNames[(int)DataEnum.Material] = typeInfos[0];
                        orderedNames[(int)DataEnum.Property] = typeInfos[1];
                        string lastName = typeInfos[2];
                        string simpleName = lastName;
                        // For "Density[Tabular]{T}(S1)", '(' is at 19 and ')' at 22. Substring(19,
                        // 3) gives "(S1", which trims to "S1", and the name is cut to
                        // "Density[Tabular]{T}". The variable then gives "T" from index 16 with
                        // length 2.
                        if (simpleName.Contains("("))
                        {
                            int setStart = simpleName.IndexOf('(');
                            int setLength = simpleName.IndexOf(')') - setStart;
                            orderedNames[(int)DataEnum.DataSet] = simpleName.Substring(setStart, setLength).Trim(new char[] { '(', ')' });
                            // The cut is taken from lastName at setStart, which drops everything
                            // after the set as well as the set itself.
                            simpleName = lastName.Substring(0, setStart);
                        }
                        if (simpleName.Contains("{"))
                        {
                            int varStart = simpleName.IndexOf('{');
                            int varLength = simpleName.IndexOf('}') - varStart;
                            orderedNames[(int)DataEnum.Variable] = simpleName.Substring(varStart, varLength).Trim(new char[] { '{', '}' });
                            simpleName = lastName.Substring(0, varStart);
                        }
                        // The test runs on the shortened name, so a '[' that appears only after an
                        // already removed suffix is not found.
                        if (simpleName.Contains("["))
                        {
                            // Indices are taken from lastName. This matches the shortened name
                            // because that name is a prefix of lastName, so the first '[' is at
                            // the same index. In the example, '[' is at 7 and ']' at 15, giving
                            // "Tabular" and the name "Density".
                            int defMethodStart = lastName.IndexOf('[');
                            int defMethodLength = lastName.IndexOf(']') - defMethodStart;
                            orderedNames[(int)DataEnum.DefinitionMethod] = lastName.Substring(defMethodStart, defMethodLength).Trim(new char[] { '[', ']' });
                            simpleName = lastName.Substring(0, defMethodStart);
                        }
                        orderedNames[(int)DataEnum.PropertyData] = simpleName;
                        break;
                    // The name is parsed the same way as in the three-part case, and the fourth
                    // part fills the Behavior slot.
                    case 4:
                        orderedNames[(int)DataEnum.Material] = typeInfos[0];
                        orderedNames[(int)DataEnum.Property] = typeInfos[1];
                        string complexName = typeInfos[2];
                        string propDataName = complexName;
                        if (propDataName.Contains("("))
                        {
                            int setStart = propDataName.IndexOf('(');
                            int setLength = propDataName.IndexOf(')') - setStart;
                            orderedNames[(int)DataEnum.DataSet] = propDataName.Substring(setStart, setLength).Trim(new char[] { '(', ')' });
                            propDataName = complexName.Substring(0, setStart);
                        }
                        if (propDataName.Contains("{"))
                        {
                            int varStart = propDataName.IndexOf('{');
                            int varLength = propDataName.IndexOf('}') - varStart;
                            orderedNames[(int)DataEnum.Variable] = propDataName.Substring(varStart, varLength).Trim(new char[] { '{', '}' });
                            propDataName = complexName.Substring(0, varStart);
                        }
                        if (propDataName.Contains("["))
                        {
                            int defMethodStart = complexName.IndexOf('[');
                            int defMethodLength = complexName.IndexOf(']') - defMethodStart;
                            orderedNames[(int)DataEnum.DefinitionMethod] = complexName.Substring(defMethodStart, defMethodLength).Trim(new char[] { '[', ']' });
                            propDataName = complexName.Substring(0, defMethodStart);
                        }
                        orderedNames[(int)DataEnum.PropertyData] = propDataName;
                        orderedNames[(int)DataEnum.Behavior] = typeInfos[3];
                        break;
                    // In release builds any other count returns with only the Type slot filled.
                    default:
                        DebugAssertHelper.Assert(false);
                        break;
                }
                // Slots that had no matching part are returned as empty strings, never null.
                return orderedNames;
            }
        }
        #endregion
    }
}
