/*
 * Migrates the Anand Viscoplasticity property to a Viscoplasticity property whose Definition
 * qualifier is Anand, in saved projects and in recorded scripts. The ProjectHandler rewrites the
 * Engineering Data container's AdaptedEntityMap: it renames the property and its table and fills
 * in an empty Definition qualifier. The ScriptHandler works on command arguments through
 * MigrateCommandArgumentValue. That method first tries the tabular data migration, which renames
 * the sheet and supplies Definition qualifiers. It then tries the property migration, which
 * renames the Name argument and, for create commands, fills in the Definition qualifier. Both
 * handlers share the version and name constants, and bound members pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using IronPython.Runtime;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Core.Persistence.Migration;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Migrate Anand for Definition Method of Anand Viscoplasticity.
    /// </summary>
    public class UseAnandAsDefinitionInAnandViscoPlasticity
    {

        #region Constants

        /// <summary>
        /// Version thresholds that both handler constructors parse into System.Version values.
        /// </summary>
        private const string TARGET_ED_VERSION = "20.2.0.73";

        private const string TARGET_FW_VERSION = "20.2.72.0";

        /// <summary>
        /// The anand viscoplasticity.
        /// </summary>
        public const string ANAND_VISCOPLASTICITY = "Anand Viscoplasticity";

        /// <summary>
        /// The viscoplasticity.
        /// </summary>
        public const string VISCOPLASTICITY = "Viscoplasticity";

        /// <summary>
        /// The anand.
        /// </summary>
        public const string ANAND = "Anand";
        #endregion

        #region Project Handler

        /// <summary>
        /// Method to migrate engineering data used in project.
        /// </summary>
        /// <returns>migrationHandlerBase</returns>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Project Handler
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Ctor for Project Handler
            /// </summary>
            public ProjectHandler()
                : base(Owned.By<Addin>("UseAnandAsDefinitionInAnandViscoPlasticityPropertyMigrationHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.ActiveProject;
                Description = "Migration called to use Anand as Definition Method of Viscoplasticity property.";
            }

            /// <summary>
            /// Method to migrate engineering data
            /// </summary>
            /// <param name="storage">storage</param>
            /// <param name="context">context</param>
            /// <returns>bool</returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Containers returns true and other node names go to base Visit. Only an
                // Engineering Data Container with an AdaptedEntityMap is rewritten; any other
                // Container returns false unchanged.
                if (storage.Name == "Containers")
                {
                    return true;
                }

                if (storage.Name != "Container")
                {
                    return base.Visit(storage, context);
                }

                var containerNode = storage;

                if (containerNode.Name != "Container")
                {
                    return false;
                }

                var containerType = containerNode.TryReadString("container-type");

                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }

                MethodResult<string> migrList = containerNode.TryReadString("AdaptedEntityMap");

                if (!migrList.Success)
                {
                    return false;
                }
                string[] adaptMap = migrList.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                var newAdaptMap = new StringBuilder();
                // [/typ] follows the name literally, so this pattern matches MaterialProperty
                // entries but not MaterialPropertyData, which has its own pattern.
                Regex rx = new Regex(@"\[typ\]MaterialProperty\[/typ\]");
                Regex rxData = new Regex(@"\[typ\]MaterialPropertyData\[/typ\]");
                Regex rxPropVar = new Regex(@"\[typ\]MaterialVariable\[/typ\]");
                // The tag pattern is built from the constant, so it matches exactly [prp]Anand
                // Viscoplasticity[/prp].
                Regex rxAnand = new Regex(@"\[prp\]" + ANAND_VISCOPLASTICITY + @"\[/prp\]");
                // Matches a table whose name starts with Anand Viscoplasticity, running to the
                // last [/tbl]. The replace pattern below swaps only that leading name and keeps
                // the rest of the table text.
                Regex rxTableData = new Regex(@"\[tbl\]" + ANAND_VISCOPLASTICITY + @"(.*)\[/tbl\]");
                Regex rxTableDataReplace = new Regex(@"\[tbl\]" + ANAND_VISCOPLASTICITY);
                // Matches a Definition qualifier with an empty value: the name separator is
                // followed directly by the major separator that starts the next qualifier.
                Regex rxDefinition = new Regex(@"Definition\%:\%:\%\$\%\$");

                foreach (string map in adaptMap)
                {
                    string localStr = map;
                    bool ok = rx.Match(map).Success;
                    bool ok1 = rxData.Match(map).Success;
                    bool ok2 = rxPropVar.Match(map).Success;

                    // Entries of any of the three types get their Anand Viscoplasticity property
                    // tag renamed to Viscoplasticity.
                    if (ok || ok2 || ok1)
                    {
                        localStr = Regex.Replace(localStr, rxAnand.ToString(), "[prp]" + VISCOPLASTICITY + "[/prp]");
                        // The table rename and Definition fill apply only to data and variable
                        // entries. The Anand and table checks run on the original map, because
                        // localStr already has the property renamed and rxAnand would no longer
                        // find it there.
                        if ((ok2 || ok1) && rxAnand.Match(map).Success && rxTableData.Match(map).Success)
                        {
                            localStr = Regex.Replace(localStr, rxTableDataReplace.ToString(), "[tbl]" + VISCOPLASTICITY);

                            // For example, "Definition%:%:%$%$" becomes "Definition%:%:Anand%$%$".
                            // A Definition that already has a value does not match and is left as
                            // it is.
                            localStr = Regex.Replace(localStr, rxDefinition.ToString(), "Definition%:%:" + ANAND + "%$%$");
                        }
                    }
                    newAdaptMap.Append(localStr);
                    newAdaptMap.Append("$$");
                }

                // Remove the old adapted map
                storage.DeleteValue("AdaptedEntityMap");
                // Write the new adapted map
                storage.WriteString("AdaptedEntityMap", newAdaptMap.ToString(0, Math.Max(0, newAdaptMap.Length - "$$".Length)));

                return false;
            }
        }

        #endregion

        #region Script Handler

        /// <summary>
        /// Method to migrate scripting of engineering data used in project.
        /// </summary>
        /// <returns>migrationHandlerBase</returns>
        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }

        /// <summary>
        /// Script Handler class
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptBoundMemberMigrationHandler, IScriptCommandArgumentValueMigrationHandler
        {
            /// <summary>
            /// Regex for tabular data commands.
            /// </summary>
            private static readonly Regex tabularDataCommandRegex = new Regex(".*TabularData.*$");
            /// <summary>
            /// Regex to match property data commands such as "SetPropertyData" or "GetPropertyData".
            /// </summary>
            private static readonly Regex propertyDataRegEx = new Regex(@".*Property.*Data.*$");
            /// <summary>
            /// Regex to match commands ending with "Property", such as "SetProperty" or "GetProperty".
            /// </summary>
            private static readonly Regex propertyRegex = new Regex(@".*Property$");
            /// <summary>
            /// Regex to match create commands such as "CreateProperty"
            /// </summary>
            private static readonly Regex createRegex = new Regex("Create");
            /// <summary>
            /// Ctor for Script Handler
            /// </summary>
            public ScriptHandler()
                : base(Owned.By<Addin>("UseAnandAsDefinitionInAnandViscoPlasticityScriptHandler"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.ActiveProject;
                Description = "Migration called to use Anand as Definition Method of Viscoplasticity property.";
            }

            /// <summary>
            /// Extract an entity reference from the expression string
            /// </summary>
            /// <param name="commandInvokeArgInfo">The CommandInvokeArgumentInfo object which owns the nodeName</param>
            /// <param name="memberPath">The name of the node in the arg dictionary we are getting the entity for</param>
            /// <param name="dataReference">Where to store the result</param>
            /// <returns>true if the entity was found, otherwise false</returns>
            public static bool TryGetEntityForMember(CommandInvokeArgumentInfo commandInvokeArgInfo, string memberPath, out DataReference dataReference)
            {
                // The entity is resolved only inside a command context; outside one, the method
                // returns false with a null reference.
                dataReference = null;

                if (!CurrentContext.IsCommandContext)
                {
                    return false;
                }

                DataSpec nameSpec = commandInvokeArgInfo.GetSpecForArgument(memberPath);

                // When the argument's spec names an owning entity property and the argument value
                // is just the member path itself, the owning entity's argument is converted with
                // DataReferenceSpec instead.
                if (!string.IsNullOrEmpty(nameSpec.PropertyOfEntity)
                    && commandInvokeArgInfo.ArgumentDictionary[memberPath] as string == memberPath)
                {
                    object entityData = commandInvokeArgInfo.ArgumentDictionary[nameSpec.PropertyOfEntity];
                    dataReference = new DataReferenceSpec().ConvertToImplementationType(entityData, CurrentContext.AsCommandContext) as DataReference;
                }
                else if (typeof(DataReferenceSpec) == nameSpec.GetType())
                {
                    // An argument whose spec type is exactly DataReferenceSpec, not a subclass, is
                    // used directly if it is a DataReference. Otherwise its string form is parsed
                    // into an identifier.
                    dataReference = commandInvokeArgInfo.ArgumentDictionary[memberPath] as DataReference;
                    if (dataReference == null)
                    {
                        string nodeName = commandInvokeArgInfo.ArgumentDictionary[memberPath].ToString();
                        if (!string.IsNullOrEmpty(nodeName))
                        {
                            string identifierRegex = @"/(.*)/(.*)\:(.*)";
                            // The pattern splits "/type/name:entity" into three groups; for
                            // example, "/A/B:C" gives A, B and C. A string that does not match
                            // gives three empty strings.
                            Match m = Regex.Match(nodeName, identifierRegex);

                            string cType = m.Groups[1].ToString();
                            string cName = m.Groups[2].ToString();
                            string eName = m.Groups[3].ToString();

                            try
                            {
                                var identifier = new DataIdentifier(cType, cName, eName);
                                if (identifier != null)
                                    dataReference = CurrentContext.AsCommandContext.Project.GetDataReference(identifier);
                            }
                            catch (Exception)
                            {
                                // An exception while building the identifier or resolving it in
                                // the project is reported as false rather than passed on.
                                return false;
                            }
                        }
                    }

                }
                return (dataReference != null);
            }

            #region TabularData Migration
            private bool TryMigrateTabularDataCommands(CommandInvokeArgumentInfo commandInvokeArgInfo,
                    IProtectedContext commandContext,
                    out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                // The out value starts as the original, so callers get the arguments back
                // unchanged whenever false is returned.
                newCommandInvokeArgInfo = commandInvokeArgInfo;

                // The pattern matches any command name that contains TabularData. Of those, only
                // commands whose sheet is named Anand Viscoplasticity are migrated.
                if (!tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName).Success)
                {
                    return false;
                }

                // Changes go into a new ArgumentDictionary built from the original, and a new
                // CommandInvokeArgumentInfo carrying it is returned.
                ArgumentDictionary newArgDictionary = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                object value;
                if (!newArgDictionary.TryGetValue("SheetName", out value) || (value as string != ANAND_VISCOPLASTICITY))
                {
                    return false;
                }

                // Replace the sheet name.
                newArgDictionary["SheetName"] = VISCOPLASTICITY;

                // Check for Qualifiers and add Definition Qualifier = Anand if not defined.
                IQualifierColl qualColl = new QualifierCollClass();
                // When SheetQualifiers is absent, a Definition of Anand and an empty Behavior are
                // supplied.
                if (!newArgDictionary.ContainsKey("SheetQualifiers"))
                {
                    Dictionary<string, string> qualifiers = new Dictionary<string, string>()
                    {
                        {"Definition",ANAND},
                        {"Behavior", string.Empty }
                    };
                    newArgDictionary.Add("SheetQualifiers", qualifiers);
                }
                else //Add missing qualifiers to properly format the curve in properties.
                {
                    IDictionary<string, string> qualCollection = null;
                    // A Python dictionary is converted key by key with as string casts. Otherwise
                    // the value is taken as an IDictionary of strings, and if neither cast
                    // succeeds, the active defaults of a new qualifier collection are used.
                    PythonDictionary pythonDictionary = newArgDictionary["SheetQualifiers"] as PythonDictionary;
                    if (pythonDictionary != null)
                    {
                        qualCollection = new Dictionary<string, string>();

                        foreach (KeyValuePair<object, object> kvp in pythonDictionary)
                        {
                            qualCollection[kvp.Key as string] = kvp.Value as string;
                        }

                    }
                    else
                    {
                        qualCollection = newArgDictionary["SheetQualifiers"] as IDictionary<string, string>;
                    }

                    IDictionary<string, string> re = qualCollection ?? (new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(qualColl.Iterator)));
                    // Definition is set to Anand only when the key exists with an empty value. A
                    // missing key is not added, and a value already set is kept.
                    if (re.ContainsKey("Definition") && string.IsNullOrEmpty(re["Definition"]))
                    {
                        re["Definition"] = ANAND;
                    }
                    // Replace the qualifier path for data to be plotted.
                    newArgDictionary["SheetQualifiers"] = re;
                }
                newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArgDictionary, commandInvokeArgInfo.CommanSpec);
                return true;
            }

            #endregion

            #region PropertyData Migration
            private bool TryMigratePropertyCommands(CommandInvokeArgumentInfo commandInvokeArgInfo,
                    IProtectedContext commandContext,
                    out CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                var dataMatch = propertyDataRegEx.Match(commandInvokeArgInfo.CommandName);
                var propertyMatch = propertyRegex.Match(commandInvokeArgInfo.CommandName);
                bool createMatch = createRegex.Match(commandInvokeArgInfo.CommandName).Success;
                // The method returns the original when the name neither contains Property followed
                // later by Data nor ends with Property. It also returns the original when the Name
                // argument is missing or is not Anand Viscoplasticity.
                if (!dataMatch.Success && !propertyMatch.Success)
                {
                    return false;
                }

                ArgumentDictionary newArgDictionary = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);

                object value;

                if (newArgDictionary.TryGetValue("Name", out value))
                {
                    if (!(((value) as string).Equals(ANAND_VISCOPLASTICITY)))
                    {
                        return false;
                    }
                    // The Name argument is renamed for every matching command, whether or not it
                    // creates anything.
                    newArgDictionary["Name"] = VISCOPLASTICITY;
                    if (createMatch)
                    {
                        object qualifierDictionaryDefintion;
                        IDictionary<string, string> qualifierNameDefinition = null;
                        // Qualifiers come from the Qualifiers argument, converted from a Python
                        // dictionary when needed. They start empty when that argument is absent.
                        if (newArgDictionary.TryGetValue("Qualifiers", out qualifierDictionaryDefintion))
                        {
                            PythonDictionary pythonDictionary = qualifierDictionaryDefintion as PythonDictionary;
                            if (pythonDictionary != null)
                            {
                                qualifierNameDefinition = new Dictionary<string, string>();

                                foreach (KeyValuePair<object, object> kvp in pythonDictionary)
                                {
                                    qualifierNameDefinition[kvp.Key as string] = kvp.Value as string;
                                }
                            }
                            else
                            {
                                qualifierNameDefinition = qualifierDictionaryDefintion as IDictionary<string, string>;
                            }
                        }
                        //Create Property request does not have the "Qualifiers" for the CVisco.
                        else
                        {
                            qualifierNameDefinition = new Dictionary<string, string>();
                        }

                        // The dictionary is turned into a qualifier collection. If that collection
                        // has a Definition qualifier with an empty qualification, Anand is filled
                        // in, and the collection's active qualifiers then replace the Qualifiers
                        // argument.
                        QualifierCollClass qualifiers = QualifierCollHelper.CreateQualifierColl(qualifierNameDefinition, true) as QualifierCollClass;
                        QualifierClass q = qualifiers.GetByName("Definition") as QualifierClass;
                        if (q != null)
                        {
                            if (string.IsNullOrEmpty(q.Qualification))
                            {
                                q.Qualification = ANAND;
                            }
                        }
                        newArgDictionary["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(qualifiers.Iterator);
                    }
                    // Commands that do not create anything reach this point with only the Name
                    // argument renamed.
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArgDictionary, commandInvokeArgInfo.CommanSpec);

                    return true;
                }
                return false;
            }
            #endregion

            /// <summary>
            /// Method to migrate commands
            /// </summary>
            /// <param name="commandInvokeArgInfo">commandInvokeArgInfo</param>
            /// <param name="commandContext">commandContext</param>
            /// <returns>CommandInvokeArgumentInfo</returns>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                // Tabular data migration is tried first. If its name or sheet check fails, the
                // property migration gets the same arguments, and if both fail, the original info
                // is returned.
                CommandInvokeArgumentInfo newCommandInvokeArgInfo = null;
                
                var success = TryMigrateTabularDataCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo);

                if (success)
                {
                    return newCommandInvokeArgInfo;
                }

                success = TryMigratePropertyCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo);

                if (success)
                {
                    return newCommandInvokeArgInfo;
                }
                return commandInvokeArgInfo;
            }

            /// <summary>
            /// Returns the bound member unchanged
            /// </summary>
            /// <param name="boundMemberInfo">boundMemberInfo</param>
            /// <param name="commandContext">commandContext</param>
            /// <returns>BoundMemberInfo</returns>
            public BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, IProtectedContext commandContext)
            {
                return boundMemberInfo;
            }
        }
        #endregion
    }
}
