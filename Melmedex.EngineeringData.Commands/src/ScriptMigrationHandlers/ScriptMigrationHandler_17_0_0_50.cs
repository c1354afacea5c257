/*
 * Rewrites recorded script invocations so that string arguments using the old "Reference
 * Temperature" name use the new one. MigrateCommand acts only on listed commands bound through a
 * DataReference. That reference must resolve to a Coefficient of Thermal Expansion property, or to
 * property data or a variable typed Zero-Thermal-Strain Reference Temperature. It then hands the
 * positional and named arguments to ProcessObject. ProcessObject dispatches to the string, list
 * and dictionary helpers, and they recurse back into it, so nested collections are handled.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Material;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands.ScriptMigrationHandlers
{
    public class ScriptMigrationHandler_17_0_0_50 : MigrationHandlerBase, IScriptCommandMigrationHandler
    {

        #region fields

        /// <summary>
        /// Substring searched for in every string argument of a matching invocation, including
        /// dictionary keys.
        /// </summary>
        private const string ReferenceTemperature = "Reference Temperature";
        private const string ZeroThermalStrainReferenceTemperature = "Zero-Thermal-Strain Reference Temperature";
        private const string CoefficientOfThermalExpansion = "Coefficient of Thermal Expansion";

        /// <summary>
        /// Each name is compared against both CommandName and BoundMemberName; an invocation
        /// matching neither is returned untouched.
        /// </summary>
        private readonly List<string> _commandsToMigrate =
            new List<string>
            {
                "SetData",
                "SetTabularData",
                "AddTabularDataRow",
                "GetTabularData",
                "GetData",
                "AddTabularDataRow",
                "DeleteTabularDataRow",
                "SetTabularDataProperty",
                "SetTabularDataQualifier",
                "SetTabularDataVariableProperty",
                "GetTabularDataIndex",
                "GetTabularDataSheets",
                "GetPropertyData",
                "GetMaterialPropertyData",
                "GetVariable",
                "GetMaterialVariable",
                "CreateMaterialPropertyData",
                "CreatePropertyData",
                "CreateVariable",
                "CreatePropertyDataVariable"
            };

        #endregion fields

        public ScriptMigrationHandler_17_0_0_50()
            : base("Melmedex.EngineeringData.Commands.Addin:ScriptQualifier_17_0_0_71")
        {
            // These inherited settings place the handler in the scripting persistence scope and
            // give its target model and framework versions.
            TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.71");
            TargetFrameworkVersion = new Version("17.0.7.0");
            PersistenceScope = PersistenceScope.Scripting;
            Description = "Engineering Data migration called to change name from Reference Temperature to Zero-thermal-strain reference temperature";
        }

        /// <summary>
        /// Migrate is called by the middle tier code everytime an invoke is made.
        /// DataTree based migration code needs to detect DataTree specific scenarios and migrate the invocation to accommodate any breaking changes introduced.
        /// </summary>
        /// <param name="oldCmdInvokeInfo">Invoke information needs to be migrated</param>
        /// <param name="context">protected context allows accessing data model during migration</param>
        public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
        {
            if (!_commandsToMigrate.Contains(oldCmdInvokeInfo.CommandName) &&
                !_commandsToMigrate.Contains(oldCmdInvokeInfo.BoundMemberName))
            {
                return oldCmdInvokeInfo;
            }
            if (oldCmdInvokeInfo.BoundToObjectReference == null)
            {
                return oldCmdInvokeInfo;
            }
            // Only data references are resolved; a bound object of any other type leaves the
            // invocation unchanged.
            DataReference dataReference = oldCmdInvokeInfo.BoundToObjectReference as DataReference;
            if (dataReference == null)
            {
                return oldCmdInvokeInfo;
            }
            var testMatProp = false;
            // Binding is tried as a material property, then property data, then a variable, and
            // the first one that binds alone decides whether migration happens.
            var property = CurrentContext.AsCommandContext.Project.TryBind<IMaterialProperty>(dataReference);
            if (property != null)
            {
                testMatProp = property.TypeName == CoefficientOfThermalExpansion;
            }
            else
            {
                var matDataProp = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(dataReference);
                if (matDataProp != null)
                {
                    testMatProp = matDataProp.TypeName == ZeroThermalStrainReferenceTemperature;
                }
                else
                {
                    var matVariable = CurrentContext.AsCommandContext.Project.TryBind<IMaterialVariable>(dataReference);

                    if (matVariable != null)
                    {
                        testMatProp = matVariable.TypeName == ZeroThermalStrainReferenceTemperature;
                    }
                }
            }
            if (!testMatProp)
            {
                return oldCmdInvokeInfo;
            }
            // The helpers edit lists and dictionaries in place, so the changes reach the returned
            // invocation even though the values ProcessObject returns are not kept here.
            ProcessObject(oldCmdInvokeInfo.PositionalArguments);
            ProcessObject(oldCmdInvokeInfo.NamedArguments);
            return oldCmdInvokeInfo;
        }

        private object ProcessObject(object toProcess)
        {
            if (toProcess == null)
                return null;
            // A non-null string always gives a non-null result, so the chain stops there. A list
            // or dictionary returns itself after its in-place edits. Any other value, such as a
            // number, falls through and comes back unchanged.
            return ProcessString(toProcess as string)
                  ?? ProcessList(toProcess as IList)
                  ?? ProcessDictionary(toProcess as IDictionary)
                  ?? toProcess;
        }

        private object ProcessDictionary(IDictionary toProcess)
        {
            if (toProcess == null)
                return null;
            // The keys are copied first because the dictionary is changed while iterating.
            List<object> keys = toProcess.Keys.Cast<object>().ToList();
            foreach (var dKey in keys)
            {
                var key = dKey.ToString();

                // Don't touch displaytext names, we will end up mangling the individual fields into a sentence if we do that
                if (key == "DisplayText")
                {
                    // The value stored under DisplayText is skipped as well, so none of its
                    // strings are rewritten.
                    continue;
                }

                object value = toProcess[dKey];
                // Removing before adding lets a rewritten key take the old key's place. For
                // example, a key "Reference Temperature" comes back as "Zero-Thermal-Strain
                // Reference Temperature" with its processed value.
                toProcess.Remove(dKey);
                toProcess.Add(ProcessObject(dKey), ProcessObject(value));
            }

            return toProcess;
        }

        private object ProcessList(IList toProcess)
        {
            if (toProcess == null)
                return null;
            for (var it = 0; it < toProcess.Count; it++)
            {
                // Every non-null element is rewritten, so nested lists and dictionaries inside a
                // list are processed too.
                var orig = toProcess[it];
                if (orig != null)
                {
                    // Writing back at the same index keeps the list order; null elements stay as
                    // they are.
                    toProcess[it] = ProcessObject(orig);
                }
            }

            return toProcess;
        }

        private object ProcessString(string toProcess)
        {
            if (toProcess == null)
                return null;
            // Every occurrence is replaced, including inside longer text: "Reference Temperature
            // Table" becomes "Zero-Thermal-Strain Reference Temperature Table".
            return toProcess.Replace(ReferenceTemperature, ZeroThermalStrainReferenceTemperature);
        }
    }
}
