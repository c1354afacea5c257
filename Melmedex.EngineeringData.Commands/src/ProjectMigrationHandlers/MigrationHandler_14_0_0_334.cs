/*
 * Finds Engineering Data containers whose stored entity map mentions Anand Viscoplasticity, and
 * then suppresses that property on every material that holds it. The work happens in two stages
 * that must run in order. First, Visit reads each Engineering Data container's "AdaptedEntityMap"
 * during storage migration and only sets the static AnandModelPresent flag. Then
 * UpdateProjectForAnandMigration, given a loaded project context, acts only if the flag is set,
 * clears it, and edits each container under a write lock before publishing a warning. The nested
 * Util class parses the encoded map and splits entry keys into parts indexed by DataEnum.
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
using Melmedex.EngineeringData.Material;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_14_0_0_334 : MigrationHandlerBase
    {
        #region Constructor
        /// <summary>
        /// Passes its qualifier to the base and sets the model and framework versions this step
        /// targets, with project scope; both dictionaries start out empty.
        /// </summary>
        public MigrationHandler_14_0_0_334()
            : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_14_0_0_334")
        {
            TargetPersistableModelVersion = Melmedex.EngineeringData.Utilities.VersionUtils.StringToVersion("14.0.0.334");
            TargetFrameworkVersion = new Version("14.0.218.0");
            PersistenceScope = PersistenceScope.Project;
            Description = "Engineering Data migration called for ";
            _RenamedDataObjects = new Dictionary<string, string>();
            _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }
        #endregion

        #region Visitor Pattern

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // "Containers" returns true untouched, each "Container" returns false after being
            // inspected, and all other nodes are decided by the base visitor.
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                // Containers without a readable type, or of another type, are not inspected.
                MethodResult<string> type = storage.TryReadString("container-type");
                if (type.Success)
                {
                    if (type.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                    {
                        // Reset for each Engineering Data container so no entries carry over from
                        // an earlier one.
                        _RenamedDataObjects.Clear();
                        // get the ProjectData from the persisted data
                        MethodResult<string> Data = storage.TryReadString(ADAPTED_ENTITY_MAP);
                        if (Data.Success)
                        {
                            string EntityString = Data.ResultObject;
                            // This is a substring test on the whole encoded map, so a key or value
                            // containing the name sets the flag; the stored data itself is not
                            // modified here.
                            if(EntityString.Contains(ANAND_VISCOPLASTICITY))
                            {
                                AnandModelPresent = true;
                            }
                        }
                    }
                }
                return false;
            }
            return base.Visit(storage, context);
        }

        /// <summary>
        /// Returns at once unless an earlier Visit set the flag. Because the flag is cleared before
        /// any work, a second call with no new Visit does nothing.
        /// </summary>
        public static void UpdateProjectForAnandMigration(IFullContext context)
        {
            if (!AnandModelPresent)
                return;
            AnandModelPresent = false;
            // Declared outside the container loop, so once a property is suppressed it stays true
            // for every later container.
            bool PropertySuppressed = false;
            // Each reference of the Engineering Data type is loaded through the project; a
            // reference that does not resolve to an EDContainer is skipped.
            var ContainerRefs = context.Project.GetContainersByType(EDA_PROJECT_CONTAINER_TYPE);
            foreach (var containerRef in ContainerRefs)
            {
                EDContainer container = context.Project.GetContainerObject(containerRef, "MaterialKey") as EDContainer;
                if (container != null)
                {
                    // The write lock covers the whole edit of one container and is released before
                    // the warning is published.
                    using (LockHelper.ContainerWriteLock(context, containerRef))
                    {
                        // The materials are copied into a list first, so the loop walks a fixed
                        // snapshot while their properties change.
                        var Materials = new List<DataObject>(container.GetDataObjectsByType("Material"));
                        foreach (var material in Materials)
                        {
                            var LocalIMaterial = material.TryBind<IMaterial>();
                            var AnandVisco = LocalIMaterial.GetPropertyByType(ANAND_VISCOPLASTICITY);
                            // A material without the property, or one already suppressed, is left
                            // alone and does not count toward the warning.
                            if (AnandVisco != null && !AnandVisco.Suppressed)
                            {
                                PropertySuppressed = true;
                                AnandVisco.Suppressed = true;
                                container.SignalOutputsGenerated();//Material edited
                            }

                        }
                    }
                    // Checked after each container's lock is released. PublishAndWait returns only
                    // after the warning has been handled, so for several containers the warning
                    // can be raised more than once.
                    if (PropertySuppressed)
                    {
                        string WarningMessage = Message.Format("In version 13, Anand Viscoplasticity incorrectly allowed the specification of units for the coefficient " +
                                                "terms, because it is not possible to convert the data.  A solution in Mechanical, in a unit system which would " +
                                                "cause the coefficients to be converted, is incorrect.  " +
                                                "To force a review and update of the project, the Anand Viscoplasticity model has been suppressed.  " +
                                                "We apologize for this inconvenience.");
                        Melmedex.Core.Events.StandardMessageEvent WarningEvent = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "Anand Viscoplasticity Correction", "EngineeringData", WarningMessage, null);
                        EventManager.FrameworkInstance.PublishAndWait(WarningEvent);
                    }
                }   
            }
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
        private const String EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const String EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        private const String ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const String SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";
        /// <summary>
        /// Serves both as the substring searched for in the entity map and as the property type
        /// looked up on each material.
        /// </summary>
        private const String ANAND_VISCOPLASTICITY = "Anand Viscoplasticity";
        private Dictionary<string, string> _RenamedDataObjects;
        /// <summary>
        /// Static, so the flag is shared by all instances and persists from Visit until
        /// UpdateProjectForAnandMigration consumes it.
        /// </summary>
        private static bool AnandModelPresent = false;
        #endregion

        #region Util
        /// <summary>
        /// Helpers for reading the "$$"/"::" encoded map and the keys that name its entries.
        /// </summary>
        internal static class Util
        {
            /// <summary>
            /// Indexes the eight-element array from SplitKey; the numeric value of each member is
            /// its position.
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
            /// Splits the text on "$$" into pairs and each pair on "::" into a key and a value,
            /// skipping empty segments. For example, "X::a$$Y::b" gives {X=a, Y=b}, and an empty
            /// input gives an empty dictionary.
            /// </summary>
            internal static Dictionary<string, string> ConvertStringToDictionary(string dictionaryString)
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                string[] pairs = dictionaryString.Split(new string[1] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pair in pairs)
                {
                    string[] keyValuePair = pair.Split(new string[1] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    DebugAssertHelper.Assert(keyValuePair.Length == 2);
                    // On a duplicate key the first value stays. A warning naming the key is
                    // published, and parsing waits until it is handled.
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
            /// Splits a key at ":/" into a type and a backslash path, then fills the array slots
            /// named by DataEnum. Absent parts stay as empty strings.
            /// </summary>
            internal static string[] SplitKey(string key)
            {
                string[] main = new string[1] { ":/" };
                string[] split1 = key.Split(main, StringSplitOptions.RemoveEmptyEntries);
                DebugAssertHelper.Assert(split1.Length == 2);
                string[] orderedNames = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                orderedNames[(int)DataEnum.Type] = split1[0];
                string[] sep = new string[1] { "\\" };
                string[] typeInfos = split1[1].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                // One segment fills the material, two add the property, three add the property
                // data, and four also take the behavior from the fourth segment. Other counts only
                // assert and return the type alone.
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
                        // Example "Temp[Tab]{T}(S1)": '(' is at 12, so "S1" becomes the data set
                        // and the name is cut to "Temp[Tab]{T}". '{' at 9 gives "T" and leaves
                        // "Temp[Tab]". '[' at 4 gives "Tab" and leaves "Temp" as the property
                        // data.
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
                        // The set, variable and method suffixes are stripped in that order, each
                        // cut taken from the original segment before its marker, so they are
                        // expected as name[method]{variable}(set).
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
