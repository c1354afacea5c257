/*
 * Migrates stored projects and replayed script commands so that qualifier collections carry a
 * Definition and a Behavior entry. ProjectHandler walks persisted storage nodes. For Engineering
 * Data containers it rewrites each "$$"-separated entry of the AdaptedEntityMap string, either
 * adding the two qualifiers to an existing encoded qualifier block or inserting a new block that
 * holds them. ScriptHandler rewrites command arguments when scripts are migrated:
 * MigrateCommandArgumentValue first tries the property-data path, which drops the "Field Variable
 * Compatible" qualifier, and only if that does not apply tries the tabular-data path, which fills
 * in SheetName and SheetQualifiers from the bound material property. Both handlers are created
 * through the static factories and share the target version constants.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.Material;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using IronPython.Runtime;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Holds both handlers as private nested classes, so callers reach them only through
    /// ProjectMigration and ScriptMigration.
    /// </summary>
    internal class AddEmptyDefinitionAndBehavior
    {
        /// <summary>
        /// Storage-level handler whose constructor sets the model and framework versions it targets
        /// and limits it to project scope.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler() : base(Owned.By<Addin>(@"DefininitionBehaviorMigrationHander171to172"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = "Migration called to include empty Definition and Behavior in QualifierColl.";
            }

            /// <summary>
            /// Branches on the node name: the "Containers" node returns true, each "Container"
            /// returns false whether or not it was rewritten, and any other node falls through to
            /// the base Visit. A Container changes only when its container-type equals the
            /// Engineering Data addin string and it has an AdaptedEntityMap value.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                /// Do not format the file being visited, before making updates.
                /// Doing so will erase the original attribute ordering info.
                if (storage.Name == @"Containers")
                {
                    return true;
                }
                if (storage.Name == @"Container")
                {
                    if (storage.Name == @"Container")
                    {
                        MethodResult<string> containerType = storage.TryReadString(@"container-type");
                        const string EDA_PROJECT_CONTAINER_TYPE = @"Melmedex.EngineeringData.Commands.Addin:Engineering Data";
                        if (containerType.Success && containerType.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                        {
                            MethodResult<string> mapping = storage.TryReadString(@"AdaptedEntityMap");
                            if (mapping.Success)
                            {
                                const string CHARS_SEP = @"$$";
                                // Splitting on "$$" with RemoveEmptyEntries drops empty pieces, so
                                // "a$$$$b" yields two entities and the map is rebuilt as "a$$b".
                                string[] entities = mapping.ResultObject.Split(new[] { CHARS_SEP }, StringSplitOptions.RemoveEmptyEntries);
                                StringBuilder newAdaptedEntityMapStr = new StringBuilder();
                                // Both patterns are greedy, and "." does not cross line breaks.
                                // propertyRegex splits an entity at the last "[tbl]" that is
                                // followed by a "[/tbl]", so "Density[tbl]Table[/tbl]x" gives the
                                // groups "Density", "Table" and "x". qcollRegex matches only when
                                // a "[qual]...[/qual]" block sits directly before "[/tbl]", and
                                // its group 2 is the encoded qualifier text.
                                var propertyRegex = new Regex(@"(.*)\[tbl\](.*)\[/tbl\](.*)");
                                var qcollRegex = new Regex(@"(.*\[tbl\].*)\[qual\](.*)\[/qual\](\[/tbl\].*)");
                                foreach (string entity in entities)
                                {
                                    var match = propertyRegex.Match(entity);
                                    // Entities with no table marker, and entities whose text
                                    // already contains both words, are copied through unchanged
                                    // with their separator. The check is a plain substring test
                                    // over the whole entity, so the words count wherever they
                                    // appear.
                                    if (!match.Success || (entity.Contains("Definition") && entity.Contains("Behavior")))
                                    {
                                        newAdaptedEntityMapStr.Append(entity);
                                        newAdaptedEntityMapStr.Append(CHARS_SEP);
                                        continue;
                                    }

                                    // An entity that reaches this point has a table but lacks at
                                    // least one of the two words.
                                    var qcollMatch = qcollRegex.Match(entity);
                                    string newEntity;
                                    if (qcollMatch.Success)
                                    {
                                        //shouldn't happen but if there is a QC, then we need to simply replace the definition method and behavior
                                        QualifierCollClass rehydratedQC = QualifierCollHelper.CreateQualifierColl(Separator.DecodeString(qcollMatch.Groups[2].Value)) as QualifierCollClass;
                                        // The collection is passed by reference, so the steps that
                                        // follow work on whatever instance the helper leaves in
                                        // rehydratedQC.
                                        QualifierCollHelper.AddEmptyDefinitionBehavior(ref rehydratedQC);
                                        //remove the field variable qualifier if present since we just needed it to properly call addemptyDE && B
                                        QualifierClass fieldVariableQual = rehydratedQC.GetByName("Field Variable Compatible") as QualifierClass;
                                        if (fieldVariableQual != null)
                                        {
                                            rehydratedQC.Remove(fieldVariableQual);
                                        }
                                        // The collection's ToString form is re-encoded and put
                                        // back between the untouched prefix and suffix. The prefix
                                        // is group 1, up to the table name, and the suffix is
                                        // group 3, starting at "[/tbl]". Only the qualifier block
                                        // changes.
                                        string reserializedQC = Separator.EncodeString(rehydratedQC.ToString());
                                        newEntity = qcollMatch.Groups[1].Value + "[qual]" + reserializedQC + "[/qual]" + qcollMatch.Groups[3].Value;
                                    }
                                    else
                                    {
                                        //best case situation -- if there is no qc, then we need to add qc & placeholder for def method & behavior.
                                        QualifierCollClass rehydratedQC = new QualifierCollClass();
                                        // The fresh collection gets two qualifiers named
                                        // "Definition" and "Behavior" with no qualification set,
                                        // which makes them empty placeholders.
                                        QualifierClass defMethodEntry = rehydratedQC.AddNew() as QualifierClass;
                                        defMethodEntry.Name = "Definition";
                                        QualifierClass behaviorEntry = rehydratedQC.AddNew() as QualifierClass;
                                        behaviorEntry.Name = "Behavior";
                                        
                                        string reserializedQC = "[qual]" + Separator.EncodeString(rehydratedQC.ToString()) + "[/qual]";
                                        // The new block is inserted just before "[/tbl]". For
                                        // example, "Density[tbl]Table[/tbl]x" becomes
                                        // "Density[tbl]Table[qual]...[/qual][/tbl]x", with the
                                        // encoded collection inside the qual markers.
                                        newEntity = match.Groups[1].Value + "[tbl]" + match.Groups[2].Value + reserializedQC + "[/tbl]" + match.Groups[3].Value;
                                    }

                                    // Every entity, changed or not, is followed by "$$". When any
                                    // entity was seen, the builder therefore ends with exactly one
                                    // trailing separator, which the write below removes.
                                    newAdaptedEntityMapStr.Append(newEntity);
                                    newAdaptedEntityMapStr.Append(CHARS_SEP);
                                }
                                // The old value is deleted first, and the rebuilt string is then
                                // written under the same name.
                                storage.DeleteValue(@"AdaptedEntityMap");
                                // Drops the final "$$" added after the last entity. An empty map
                                // is written back empty.
                                storage.WriteString(@"AdaptedEntityMap", newAdaptedEntityMapStr.ToString(0, Math.Max(0, newAdaptedEntityMapStr.Length - CHARS_SEP.Length)));
                            }
                        }
                    }
                    return false;
                }
                return base.Visit(storage, context);
            }
        }

        /// <summary>
        /// Script-level handler: bound members pass through unchanged, and command arguments are
        /// rewritten by MigrateCommandArgumentValue.
        /// </summary>
        private class ScriptHandler : MigrationHandlerBase, IScriptBoundMemberMigrationHandler, IScriptCommandArgumentValueMigrationHandler
        {
            public ScriptHandler() : base(Owned.By<Addin>(@"DefinitionBehaviorScriptHandler171To172"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = "Migration called to include empty Definition and Behavior in QualifierColl.";
            }

            /// <summary>
            /// getPropertyDataRegEx selects command names that end in "PropertyData" and contain
            /// "Get" earlier in the name. tabularDataCommandRegex selects names that contain
            /// "TabularData". ancientQualRegex splits a string that ends in "]" into the text
            /// before its last "[" and the bracketed content.
            /// </summary>
            private static Regex getPropertyDataRegEx = new Regex(".*Get.*PropertyData$");
            private static Regex tabularDataCommandRegex = new Regex(".*TabularData.*$");
            private static Regex ancientQualRegex = new Regex(@"(.*)\[(.*)\]$");
            #region IScriptHandler Members
            /// <summary>
            /// Returns the bound member info unchanged, because this handler migrates only argument
            /// values.
            /// </summary>
            public BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, IProtectedContext commandContext)
            {
                return boundMemberInfo;
            }

            /// <summary>
            /// Return the associated entity if it's possible within a command context.
            /// Return false if can't be found within this context.
            /// </summary>
            public static bool TryGetEntityForMember(CommandInvokeArgumentInfo commandInvokeArgInfo, string memberPath, out DataReference dataReference)
            {
                dataReference = null;
                // Outside a command context no entity can be resolved, so the method returns false
                // and the out value stays null.
                if (!CurrentContext.IsCommandContext)
                {
                    return false;
                }

                DataSpec argSpec = commandInvokeArgInfo.GetSpecForArgument(memberPath);
                // Bound-member case: the spec names the argument that holds the owning entity, and
                // this argument's value is its own member path string. The else branch compares
                // exact types, so a subclass of DataReferenceSpec does not qualify there.
                if (!String.IsNullOrEmpty(argSpec.PropertyOfEntity) && commandInvokeArgInfo.ArgumentDictionary[memberPath] as string == memberPath)
                {
                    ///hitting here = bound member migration
                    object entity = commandInvokeArgInfo.ArgumentDictionary[argSpec.PropertyOfEntity];
                    // The owning entity is converted through a new DataReferenceSpec in the
                    // current command context. If the result is not a DataReference, the reference
                    // stays null.
                    dataReference = (new DataReferenceSpec().ConvertToImplementationType(entity, CurrentContext.AsCommandContext) as DataReference);
                }
                else if (typeof(DataReferenceSpec) == argSpec.GetType())
                {
                    ///hitting here = update command, which takes the datareference as the argument
                    dataReference = commandInvokeArgInfo.ArgumentDictionary[memberPath] as DataReference;
                }

                // Returns true only when one of the two branches produced a non-null reference.
                return dataReference != null;
            }

            /// <summary>
            /// Returns false only for command names that fail getPropertyDataRegEx. Any matching
            /// command returns true, so the tabular path is never tried for it. When such a command
            /// has no "Qualifiers" argument, the original info is handed back unchanged.
            /// </summary>
            private bool TryMigrateFieldVariableCompatible(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out  CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                ///this is basically a noop because even if it's not actually compatible, it doesn't do any harm. 
                ///property provider's query for empty de and b would immediately detect that that the property data is StockData and not return the empty values there
                ///actions with default data or field variable qualifiers will directly go to the qualifiers query and grab the right value
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                if (!getPropertyDataRegEx.Match(commandInvokeArgInfo.CommandName).Success)
                    return false;
                // Edited arguments go into a new ArgumentDictionary built from the original one,
                // and a new CommandInvokeArgumentInfo is built around it at the end.
                ArgumentDictionary newArgumentDictionary = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                object qualifiersObject;
                if (newArgumentDictionary.TryGetValue("Qualifiers", out qualifiersObject))
                {
                    IDictionary<string, string> qualToVals = null;
                    // Script callers may pass an IronPython dictionary, which is flattened into a
                    // Dictionary<string, string>; the "as" casts turn a non-string key or value
                    // into null. Any other value is taken as IDictionary<string, string>, or
                    // becomes null if it is not one.
                    PythonDictionary asPyDict = qualifiersObject as PythonDictionary;
                    if (asPyDict != null)
                    {
                        qualToVals = new Dictionary<string, string>();
                        foreach (var kvp in asPyDict)
                        {
                            qualToVals[kvp.Key as string] = kvp.Value as string;
                        }
                    }
                    else
                    {
                        qualToVals = qualifiersObject as IDictionary<string, string>;
                    }

                    // The qualifiers are rebuilt into a collection so that "Field Variable
                    // Compatible" can be removed by name. The argument is then replaced with the
                    // helper's result over the remaining qualifiers.
                    QualifierCollClass qualifierColl = QualifierCollHelper.CreateQualifierColl(qualToVals, true) as QualifierCollClass;
                    QualifierClass fieldVariableQual = qualifierColl.GetByName("Field Variable Compatible") as QualifierClass;
                    if (fieldVariableQual != null)
                    {
                        qualifierColl.Remove(fieldVariableQual);
                    }
                    newArgumentDictionary["Qualifiers"] = QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator);
                    newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArgumentDictionary, commandInvokeArgInfo.CommanSpec);
                }
                return true;
            }

            /// <summary>
            /// Handles commands whose names contain "TabularData" and whose "TabularData" argument
            /// binds to a MaterialPropertyClass in the project. It returns false when the name does
            /// not match, when the entity cannot be resolved or bound, or when no property data
            /// matches the final sheet qualifiers. In each of those cases the caller keeps the
            /// original info.
            /// </summary>
            private bool TryMigrateTabularDataCommands(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext, out  CommandInvokeArgumentInfo newCommandInvokeArgInfo)
            {
                newCommandInvokeArgInfo = commandInvokeArgInfo;
                ///As we only changed things like the returned qualifier and added fake values to the existing colls, 
                ///all actions except the ones below won't do any harm.
                if (!tabularDataCommandRegex.Match(commandInvokeArgInfo.CommandName).Success)
                    return false;
                ArgumentDictionary newArgumentDictionary = new ArgumentDictionary(commandInvokeArgInfo.ArgumentDictionary);
                DataReference dataReference;
                ///filter by mp container -- this does work for multiple cmds due to duplicated args names
                if (TryGetEntityForMember(commandInvokeArgInfo, "TabularData", out dataReference))
                {
                    // A null bind result ends the method with false.
                    MaterialPropertyClass materialPropertyClass = commandContext.Project.TryBind<MaterialPropertyClass>(dataReference);
                    if (materialPropertyClass != null)
                    {
                        //patch for the ancient "qual" [fake,qual] format being read into sheetname
                        string sheetName = materialPropertyClass.Name;
                        // Fallback values come from the property itself, paired with an empty
                        // qualifier collection. When the property holds exactly one data table,
                        // that table's type name, definition, behavior and qualifiers replace
                        // them; with zero or several tables the property-level values stay.
                        string defnMethod = materialPropertyClass.DefinitionMethod;
                        string behavior = materialPropertyClass.Behavior;
                        IQualifierColl qualColl = new QualifierCollClass();
                        if (materialPropertyClass.MaterialPropertyDatas.Count == 1)
                        {
                            IVariableTable table = materialPropertyClass.MaterialPropertyDatas.Get(0);
                            sheetName = table.TypeName;
                            defnMethod = table.DefinitionMethod;
                            behavior = table.Behavior;
                            qualColl = table.QualifierColl;
                        }

                        object sheetNameObject;
                        if (newArgumentDictionary.TryGetValue("SheetName", out sheetNameObject))
                        {
                            string sheet0AsStr = sheetNameObject as string;
                            // For example, "Table[Definition:Bilinear$Behavior:Plain]" sets
                            // SheetName to "Table" and adds SheetQualifiers {Definition: Bilinear,
                            // Behavior: Plain}. The bracket text is split on "$", and each piece
                            // on ":" into a name and a value. The local sheetName is not changed
                            // here, so the later lookup uses the property or table name.
                            var potentialAncQualFound = ancientQualRegex.Match(sheet0AsStr);
                            if (potentialAncQualFound.Success)
                            {
                                newArgumentDictionary["SheetName"] = potentialAncQualFound.Groups[1].Value;
                                string[] nameAndVal = potentialAncQualFound.Groups[2].Value.Split('$');
                                Dictionary<string, string> nameValsNext = new Dictionary<string, string>();
                                foreach (string str in nameAndVal)
                                {
                                    string[] nameValForElem = str.Split(':');
                                    string name = nameValForElem[0];
                                    string val = nameValForElem[1];
                                    nameValsNext.Add(name, val);
                                }
                                newArgumentDictionary.Add("SheetQualifiers", nameValsNext);
                                qualColl = QualifierCollHelper.CreateQualifierColl(nameValsNext, true);
                            }
                            else
                            {
                                // A plain sheet name replaces the local fallback, so the later
                                // lookup uses the name the script passed.
                                sheetName = sheet0AsStr;
                            }
                        }
                        else
                        {
                            ///hitting here indicates that the native command isn't going to be run and will error w/o the qualifiers
                            newArgumentDictionary.Add("SheetName", sheetName);
                        }

                        ///If sheetqualifiers doesn't exist, it should be inserted and populated with the data from qualifier coll.
                        ///if the coll is empty, it'll be populated with empty vals Def & Behavior and attempts to query with these will return the active variable.
                        ///The Field Variable qual will also be removed.
                        ///This is necessary because As Designed, the EDA actions will not run and return empty tables if the sheetqualifiers dict is empty.
                        ///The detailed table commands check whether the sheetqualifiers dict has been found.
                        ///Backwards compatibility quite literally demands that the backend behaves for the user like they were using older code.
                        if (!newArgumentDictionary.ContainsKey("SheetQualifiers"))
                        {
                            // Each qualifier of qualColl becomes a name and qualification pair.
                            // Definition and Behavior receive the fallback values only when they
                            // are missing, so values already in the collection win.
                            Dictionary<string, string> sheetQualifiers = new Dictionary<string, string>();
                            foreach (Melviren.TabularData.IQualifier q in qualColl)
                            {
                                sheetQualifiers.Add(q.Name, q.Qualification);
                            }
                            if (!sheetQualifiers.ContainsKey("Definition"))
                            {
                                sheetQualifiers.Add("Definition", defnMethod);
                            }
                            if (!sheetQualifiers.ContainsKey("Behavior"))
                            {
                                sheetQualifiers.Add("Behavior", behavior);
                            }
                            if (sheetQualifiers.ContainsKey("Field Variable Compatible"))
                            {
                                sheetQualifiers.Remove("Field Variable Compatible");
                            }
                            newArgumentDictionary.Add("SheetQualifiers", sheetQualifiers);
                        }
                        else
                        {
                            // An existing SheetQualifiers value is normalized the same way as the
                            // Qualifiers argument. When it is neither form, the active qualifiers
                            // of qualColl are used instead.
                            IDictionary<string, string> sheetQualifiers = null;
                            PythonDictionary asPyDict = newArgumentDictionary["SheetQualifiers"] as PythonDictionary;
                            if (asPyDict != null)
                            {
                                sheetQualifiers = new Dictionary<string, string>();
                                foreach (var kvp in asPyDict)
                                {
                                    sheetQualifiers[kvp.Key as string] = kvp.Value as string;
                                }
                            }
                            else
                            {
                                sheetQualifiers = newArgumentDictionary["SheetQualifiers"] as IDictionary<string, string>;
                            }

                            if (sheetQualifiers == null)
                            {
                                sheetQualifiers = new Dictionary<string, string>(QualifierCollHelper.ActiveQualifierColl(qualColl.Iterator));
                            }

                            // Definition is defaulted only when neither "Definition" nor
                            // "Definition Method" is present. A "Definition Method" entry is then
                            // renamed to "Definition" and keeps its value, so {Definition Method:
                            // Bilinear} becomes {Definition: Bilinear}.
                            if (!sheetQualifiers.ContainsKey("Definition") && !sheetQualifiers.ContainsKey("Definition Method"))
                            {
                                sheetQualifiers.Add("Definition", defnMethod);
                            }
                            if (sheetQualifiers.ContainsKey("Definition Method"))//replace def method with def
                            {
                                defnMethod = sheetQualifiers["Definition Method"];
                                sheetQualifiers.Add("Definition", defnMethod);
                                sheetQualifiers.Remove("Definition Method");
                            }
                            if (!sheetQualifiers.ContainsKey("Behavior"))
                            {
                                sheetQualifiers.Add("Behavior", behavior);
                            }
                            if (sheetQualifiers.ContainsKey("Field Variable Compatible"))
                            {
                                sheetQualifiers.Remove("Field Variable Compatible");
                            }
                            // The normalized dictionary replaces the argument, so a Python
                            // dictionary input is stored back as a .NET dictionary.
                            newArgumentDictionary["SheetQualifiers"] = sheetQualifiers;
                        }

                        ///we have to grab the entire coll here because partial, non-def+behavior colls won't return a value.
                        IQualifierColl compareColl = QualifierCollHelper.CreateQualifierColl(newArgumentDictionary["SheetQualifiers"] as IDictionary<string,string>, true);
                        // sheetName here is the property or table name, or the plain SheetName
                        // argument when one was passed.
                        IMaterialPropertyData mpCompare = materialPropertyClass.GetMaterialPropertyDataByQualifierWithoutOptions(sheetName, compareColl);
                        if (mpCompare == null)
                        {
                            return false;
                        }

                        // Qualifiers of the matched data that the dictionary lacks are added to
                        // it. This edits the same dictionary object already stored under
                        // "SheetQualifiers", so the new arguments include them. For example,
                        // {Definition, Behavior} with a matched "Derive from" qualifier gains that
                        // third entry.
                        var fetchedSheetQualifiers = newArgumentDictionary["SheetQualifiers"] as IDictionary<string, string>;
                        if (fetchedSheetQualifiers != null)
                        {
                            foreach (Melviren.TabularData.IQualifier v in mpCompare.QualifierColl)
                            {
                                if (!fetchedSheetQualifiers.ContainsKey(v.Name))
                                {
                                    fetchedSheetQualifiers.Add(v.Name, v.Qualification);
                                }
                            }
                        }

                        newCommandInvokeArgInfo = new CommandInvokeArgumentInfo(commandInvokeArgInfo.CommandName, newArgumentDictionary, commandInvokeArgInfo.CommanSpec);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Tries the property-data migration first and the tabular-data one second. The first
            /// that returns true decides the result, and when neither applies the input is returned
            /// as is.
            /// </summary>
            public CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, IProtectedContext commandContext)
            {
                CommandInvokeArgumentInfo newCommandInvokeArgInfo;
                if (this.TryMigrateFieldVariableCompatible(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                    return newCommandInvokeArgInfo;

                if (this.TryMigrateTabularDataCommands(commandInvokeArgInfo, commandContext, out newCommandInvokeArgInfo))
                    return newCommandInvokeArgInfo;
                return commandInvokeArgInfo;
            }
            #endregion
        }

        /// <summary>
        /// Both handler constructors build their target versions from these strings.
        /// </summary>
        private const string TARGET_ED_VERSION = "18.0.0.82";
        private const string TARGET_FW_VERSION = "18.0.272.0";
        private const string FieldVariableCompatible = "Field Variable Compatible";

        /// <summary>
        /// Each call returns a new handler instance, as does ScriptMigration below.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        internal static MigrationHandlerBase ScriptMigration()
        {
            return new ScriptHandler();
        }
    }
}
