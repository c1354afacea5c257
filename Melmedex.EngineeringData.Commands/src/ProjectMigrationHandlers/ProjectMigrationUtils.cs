/*
 * Rewrites "$$"-separated entity strings so that material variables of selected properties gain a
 * qualifier block on a named field variable. The caller supplies default values for that block.
 * GetFieldVariableDefaults replaces those defaults with the values of the first complete block
 * already present, so new blocks match existing ones. GetTemperatureFieldVariableDefaults is a
 * variant limited to one material that adopts values only when they differ from the current ones.
 * Blocks are written encoded with Separator and decoded when read.
 */
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Separator = Melmedex.EngineeringData.Core.Util.Separator;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal static class ProjectMigrationUtils
    {
        #region Constants

        /// <summary>
        /// Qualifier names looked up in each collection. An existing block is adopted only if all
        /// four names other than Field Variable are present.
        /// </summary>
        internal const string FIELD_VARIABLE = "Field Variable";
        internal const string DEFAULT_DATA = "Default Data";
        internal const string FIELD_UNITS = "Field Units";
        internal const string UPPER_LIMIT = "Upper Limit";
        internal const string LOWER_LIMIT = "Lower Limit";

        #endregion

        /// <summary>
        /// Same as the overload below, for the named field variable with its usual defaults (Temperature:
        /// 22 C, limits program controlled).
        /// </summary>
        internal static void AppendFieldVariableQualifiersToMaterialPropertyList(List<string> materialProperties,
            string[] entities, out StringBuilder newEntityMap, string fieldVariable)
        {
            // These values are only fallbacks: the overload below overwrites all four with those
            // of the first complete existing block for this field variable.
            QualifierCollClass defaults = new QualifierCollClass()
            {
                new QualifierClass() { Name = FIELD_VARIABLE, Qualification = fieldVariable },
                new QualifierClass() { Name = DEFAULT_DATA, Qualification = "22" },
                new QualifierClass() { Name = FIELD_UNITS, Qualification = "C" },
                new QualifierClass() { Name = UPPER_LIMIT, Qualification = "Program Controlled" },
                new QualifierClass() { Name = LOWER_LIMIT, Qualification = "Program Controlled" }
            };
            AppendFieldVariableQualifiersToMaterialPropertyList(materialProperties, entities, defaults, out newEntityMap);
        }

        internal static void AppendFieldVariableQualifiersToMaterialPropertyList(List<string> materialProperties,
            string[] entities, QualifierCollClass defaultFieldVariableQualifierColl, out StringBuilder newEntityMap)
        {
            string fieldVariableQualification = defaultFieldVariableQualifierColl.GetByName(FIELD_VARIABLE).Qualification;
            newEntityMap = new StringBuilder();
            // A collection built from the defaults' iterator is the one that
            // GetFieldVariableDefaults fills and that is then encoded into the entities.
            QualifierCollClass currentFieldVariableQualifierColl = QualifierCollHelper.CreateQualifierColl(defaultFieldVariableQualifierColl.Iterator) as QualifierCollClass;
            GetFieldVariableDefaults(entities, ref currentFieldVariableQualifierColl);

            // Group 1 runs from the MaterialVariable tag through the property name up to the field
            // variable tag, group 3 is the bare "[var]name[/var]" tag, and group 4 is the rest.
            // Names are inserted as pattern text without escaping. A variable whose tag already
            // holds a [qual] block does not match and is left as is.
            Regex reg = new Regex(@"(\[typ\]MaterialVariable\[/typ\].*\[prp\](" + string.Join("|", materialProperties.ToArray()) + @")\[/prp\].*)(\[var\]" + fieldVariableQualification + @"\[/var\])(.*)");

            foreach (string entity in entities)
            {
                string newEntity = entity;
                Match match = reg.Match(entity);
                if (match.Success)
                {
                    // Example: "...[var]Temperature[/var]X" becomes
                    // "...[var]Temperature[qual]<encoded collection>[/qual][/var]X". The same
                    // encoded block is used for every match.
                    newEntity = match.Groups[1] + @"[var]" + fieldVariableQualification + @"[qual]" + Separator.EncodeString(currentFieldVariableQualifierColl.ToString()) + @"[/qual][/var]" + match.Groups[4];
                }

                // Every entity, changed or not, is appended followed by "$$", so the result ends
                // with a trailing "$$".
                newEntityMap.Append(newEntity);
                newEntityMap.Append(@"$$");
            }
        }

        /// <summary>
        /// Scans entities of any type for an already qualified tag of the named field variable. The
        /// first block whose decoded qualifiers include Default Data, Field Units, Upper Limit and
        /// Lower Limit supplies those four values, and the Field Variable name is kept. If no block
        /// qualifies, the collection is unchanged.
        /// </summary>
        internal static void GetFieldVariableDefaults(string[] entities, ref QualifierCollClass fieldVariableQualifierColl)
        {
            string fieldVariableQualification = fieldVariableQualifierColl.GetByName(FIELD_VARIABLE).Qualification;
            Regex reg = new Regex(@"(.*\[var\]" + fieldVariableQualification + @")\[qual\](.*)\[/qual\](\[/var\].*)");
            foreach (string entity in entities)
            {
                Match match = reg.Match(entity);
                if (match.Success)
                {
                    QualifierCollClass qualifierColl = QualifierCollHelper.CreateQualifierColl(Separator.DecodeString(match.Groups[2].Value)) as QualifierCollClass;
                    IQualifier defaultData = qualifierColl.GetByName(DEFAULT_DATA);
                    IQualifier fieldUnits = qualifierColl.GetByName(FIELD_UNITS);
                    IQualifier upperLimit = qualifierColl.GetByName(UPPER_LIMIT);
                    IQualifier lowerLimit = qualifierColl.GetByName(LOWER_LIMIT);
                    if (defaultData == null || fieldUnits == null || upperLimit == null || lowerLimit == null)
                    {
                        // An incomplete block triggers a debug assertion and is skipped, so a
                        // later entity can still supply the values.
                        DebugAssertHelper.Assert(false, @"Field Variable found without all of its qualifiers");
                        continue;
                    }
                    (fieldVariableQualifierColl.GetByName(DEFAULT_DATA) as QualifierClass).Qualification = defaultData.Qualification;
                    (fieldVariableQualifierColl.GetByName(FIELD_UNITS) as QualifierClass).Qualification = fieldUnits.Qualification;
                    (fieldVariableQualifierColl.GetByName(UPPER_LIMIT) as QualifierClass).Qualification = upperLimit.Qualification;
                    (fieldVariableQualifierColl.GetByName(LOWER_LIMIT) as QualifierClass).Qualification = lowerLimit.Qualification;
                    break;
                }
            }
        }

        /// <summary>
        /// Considers only MaterialVariable entries of the given material, whose name is escaped.
        /// The values to compare against are read once, before the loop.
        /// </summary>
        internal static void GetTemperatureFieldVariableDefaults(string[] entities, string material, ref QualifierCollClass fieldVariableQualifierColl)
        {
            string fieldVariableQualification = fieldVariableQualifierColl.GetByName(FIELD_VARIABLE).Qualification;
            Regex reg = new Regex(@"(\[typ\]MaterialVariable\[/typ\]\[mat\]" + Regex.Escape(material) + @"\[/mat\].*\[var\]" + fieldVariableQualification + @")\[qual\](.*)\[/qual\](\[/var\].*)");
            string defaultData = fieldVariableQualifierColl.GetByName(DEFAULT_DATA).Qualification;
            string upperLimit = fieldVariableQualifierColl.GetByName(UPPER_LIMIT).Qualification;
            string lowerLimit = fieldVariableQualifierColl.GetByName(LOWER_LIMIT).Qualification;

            foreach (string entity in entities)
            {
                Match match = reg.Match(entity);
                if (match.Success)
                {
                    QualifierCollClass qualifierColl = QualifierCollHelper.CreateQualifierColl(Separator.DecodeString(match.Groups[2].Value)) as QualifierCollClass;
                    IQualifier qDefaultData = qualifierColl.GetByName(DEFAULT_DATA);
                    IQualifier qFieldUnits = qualifierColl.GetByName(FIELD_UNITS);
                    IQualifier qUpperLimit = qualifierColl.GetByName(UPPER_LIMIT);
                    IQualifier qLowerLimit = qualifierColl.GetByName(LOWER_LIMIT);
                    if (qDefaultData == null || qFieldUnits == null || qUpperLimit == null || qLowerLimit == null)
                    {
                        DebugAssertHelper.Assert(false, @"Field Variable found without all of its qualifiers");
                        continue;
                    }
                    // A block is adopted only if its Default Data, Upper Limit or Lower Limit
                    // differs from the current values; a difference in Field Units alone is
                    // ignored. Example: with current values 22 and Program Controlled, a block
                    // with Default Data 20 has all four of its values copied and the search stops.
                    // An equal block lets the search continue.
                    if (defaultData != qDefaultData.Qualification || lowerLimit != qLowerLimit.Qualification ||
                        upperLimit != qUpperLimit.Qualification)
                    {
                        (fieldVariableQualifierColl.GetByName(DEFAULT_DATA) as QualifierClass).Qualification = qDefaultData.Qualification;
                        (fieldVariableQualifierColl.GetByName(FIELD_UNITS) as QualifierClass).Qualification = qFieldUnits.Qualification;
                        (fieldVariableQualifierColl.GetByName(UPPER_LIMIT) as QualifierClass).Qualification = qUpperLimit.Qualification;
                        (fieldVariableQualifierColl.GetByName(LOWER_LIMIT) as QualifierClass).Qualification = qLowerLimit.Qualification;
                        break;
                    }
                }
            }
        }
    }
}
