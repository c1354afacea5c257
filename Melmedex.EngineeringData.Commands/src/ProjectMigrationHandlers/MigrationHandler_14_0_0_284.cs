/*
 * Rewrites the stored entity map of each Engineering Data container in a project so that "Relative
 * Temperature" becomes "Reference Temperature" and "TN Constant" becomes "Scaled Activation
 * Energy". Visit stops at every "Container" storage node and checks its "container-type" value.
 * For the Engineering Data type it reads the "AdaptedEntityMap" string, applies both text
 * replacements and stores the result back under the same key. The nested Util class parses the
 * "$$"/"::" encoded map into a dictionary and splits a ":/"- and backslash-separated key into
 * eight parts indexed by DataEnum.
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
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_14_0_0_284 : MigrationHandlerBase
    {
        #region Constructor
        /// <summary>
        /// Passes its qualifier to the base and sets the model and framework versions this step
        /// targets, with project scope; both dictionaries start out empty.
        /// </summary>
        public MigrationHandler_14_0_0_284()
            : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_14_0_0_284")
        {
            TargetPersistableModelVersion = Melmedex.EngineeringData.Utilities.VersionUtils.StringToVersion("14.0.0.284");
            TargetFrameworkVersion = new Version("14.0.166.0");
            PersistenceScope = PersistenceScope.Project;
            Description = "Engineering Data migration called for ";
            _RenamedDataObjects = new Dictionary<string, string>();
            _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }
        #endregion

        #region Visitor Pattern

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // The parent "Containers" node returns true and is left unchanged. Every "Container"
            // node returns false, whether or not it was rewritten. All other nodes are decided by
            // the base visitor.
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                // A node with no readable "container-type", or with any other type, falls through
                // unchanged to the false return.
                MethodResult<string> type = storage.TryReadString("container-type");
                if (type.Success)
                {
                    if (type.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                    {
                        // Cleared for each matching container, so no entries carry over from a
                        // container visited earlier.
                        _RenamedDataObjects.Clear();
                        // get the ProjectData from the persisted data
                        MethodResult<string> Data = storage.TryReadString(ADAPTED_ENTITY_MAP);
                        if (Data.Success)
                        {
                            string EntityString = Data.ResultObject;

                            // Replace swaps every occurrence anywhere in the encoded map, keys and
                            // values alike; for example "K::Relative Temperature$$" becomes
                            // "K::Reference Temperature$$".
                            if (EntityString.Contains("Relative Temperature"))
                            {
                                EntityString = EntityString.Replace("Relative Temperature", "Reference Temperature");
                            }
                            if (EntityString.Contains("TN Constant"))
                            {
                                EntityString = EntityString.Replace("TN Constant", "Scaled Activation Energy");
                            }

                            // The old value is deleted and then the new string is written under
                            // the same key; a map containing neither name is written back with
                            // identical text.
                            storage.DeleteValue(ADAPTED_ENTITY_MAP);
                            storage.WriteString(ADAPTED_ENTITY_MAP, EntityString.ToString());

                        }
                    }
                }
                return false;
            }
            return base.Visit(storage, context);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Maps persisted identifiers to data identifiers; in this class it is only ever cleared,
        /// by the constructor and by ClearProjectDataIdentifiers.
        /// </summary>
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        public void ClearProjectDataIdentifiers()
        {
            _ProjectDataIdentifiers.Clear();
        }
        /// <summary>
        /// Compared with each node's "container-type" value to pick out the containers to rewrite.
        /// </summary>
        private const String EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const String EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        private const String ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const String SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";
        private Dictionary<string, string> _RenamedDataObjects;
        #endregion

        #region Util
        /// <summary>
        /// Parsing helpers for the encoded entity map and for the keys that name its entries.
        /// </summary>
        internal static class Util
        {
            /// <summary>
            /// Gives each part's position in the eight-element array returned by SplitKey; each
            /// member's numeric value is its index, from Type at 0 to DataSet at 7.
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
            /// Parses text of the form "key::value$$key::value". For example, "A::1$$B::2" gives
            /// {A=1, B=2}. Empty segments, such as those left by a doubled or trailing "$$", are
            /// skipped, and an empty string yields an empty dictionary.
            /// </summary>
            internal static Dictionary<string, string> ConvertStringToDictionary(string dictionaryString)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                string[] pairs = dictionaryString.Split(new string[1] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pair in pairs)
                {
                    // Each pair must split into exactly two parts; only the assert checks this,
                    // and a pair with no "::" throws when its value is indexed.
                    string[] keyValuePair = pair.Split(new string[1] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    DebugAssertHelper.Assert(keyValuePair.Length == 2);
                    // On a duplicate key the first value is kept. A warning naming the key is
                    // published, and parsing waits for it to be handled before going on.
                    if (dictionary.ContainsKey(keyValuePair[0]))
                    {
                        string WarningMessage = Message.Format("Engineering Data has found an error in the project file.  The internal project identifier {0} was duplicated.   The materials should be reviewed for incorrect data.", keyValuePair[0]);
                        Melmedex.Core.Events.StandardMessageEvent WarningEvent = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "EngData Project Corrupt", "EngineeringData", WarningMessage.ToString(), null);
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
            /// Splits a key such as "T:/M\P\D[Meth]{V}(S)\B" into type, material, property,
            /// property data, variable, definition method, behavior and data set. Parts that are
            /// absent stay as empty strings.
            /// </summary>
            internal static string[] SplitKey(string key)
            {
                string[] main = new string[1] { ":/" };
                // The key must hold exactly one ":/" separator; only the assert checks this.
                string[] split1 = key.Split(main, StringSplitOptions.RemoveEmptyEntries);
                DebugAssertHelper.Assert(split1.Length == 2);
                string[] orderedNames = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                orderedNames[(int)DataEnum.Type] = split1[0];
                string[] sep = new string[1] { "\\" };
                string[] typeInfos = split1[1].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                // The segment count decides which parts are filled: 1 sets the material, 2 adds
                // the property, 3 adds the property data, and 4 also adds the behavior from the
                // last segment. Any other count only asserts and returns just the type.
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
                        // Suffixes are taken off from the back: "(set)" first, then "{variable}",
                        // then "[method]". Each step cuts the original segment just before its
                        // marker, so a name is read fully only when laid out as
                        // name[method]{variable}(set).
                        if (simpleName.Contains("("))
                        {
                            int setStart = simpleName.IndexOf('(');
                            int setLength = simpleName.IndexOf(')') - setStart;
                            orderedNames[(int)DataEnum.DataSet] = simpleName.Substring(setStart, setLength).Trim(new char[] { '(', ')' });
                            simpleName = lastName.Substring(0, setStart);
                        }
                        if (simpleName.Contains("{"))
                        {
                            int varStart = simpleName.IndexOf('{');
                            int varLength = simpleName.IndexOf('}') - varStart;
                            orderedNames[(int)DataEnum.Variable] = simpleName.Substring(varStart, varLength).Trim(new char[] { '{', '}' });
                            simpleName = lastName.Substring(0, varStart);
                        }
                        if (simpleName.Contains("["))
                        {
                            int defMethodStart = lastName.IndexOf('[');
                            int defMethodLength = lastName.IndexOf(']') - defMethodStart;
                            orderedNames[(int)DataEnum.DefinitionMethod] = lastName.Substring(defMethodStart, defMethodLength).Trim(new char[] { '[', ']' });
                            simpleName = lastName.Substring(0, defMethodStart);
                        }
                        orderedNames[(int)DataEnum.PropertyData] = simpleName;
                        break;
                    case 4:
                        orderedNames[(int)DataEnum.Material] = typeInfos[0];
                        orderedNames[(int)DataEnum.Property] = typeInfos[1];
                        string complexName = typeInfos[2];
                        string propDataName = complexName;
                        // Example "Data{Var}(Set)": '(' is at 9 and ')' at 13, so Substring(9, 4)
                        // gives "(Set", which is trimmed to "Set", and the name becomes
                        // "Data{Var}". Then '{' at 4 gives "Var" and leaves "Data".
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
                    default:
                        DebugAssertHelper.Assert(false);
                        break;
                }
                return orderedNames;
            }
        }
        #endregion
    }
}
