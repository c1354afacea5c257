/*
 * Rewrites recorded script commands during model migration so that qualifier commands which add or
 * remove a field variable become explicit variable commands. MigrateCommand checks the command
 * name first: unrelated commands only have their argument lists and dictionaries scrubbed in place
 * by the recursive Process* helpers. For a qualifier command it finds the field-variable qualifier
 * text, resolves the material property data the command was bound to, and reads a Yes/No flag.
 * With "No" it returns a Delete of that variable; with "Yes" it returns a CreateVariable on the
 * property data. If anything is missing, the original command is returned unchanged.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.EngineeringData.Commands.ScriptMigrationHandlers
{
    public class ScriptMigrationHandler_17_0_0_166 : MigrationHandlerBase, IScriptCommandMigrationHandler
    {
        /// <summary>
        /// The base key and the versions below tell the migration framework which recorded scripts
        /// this handler applies to and which versions they are raised to.
        /// </summary>
        public ScriptMigrationHandler_17_0_0_166() : base("Melmedex.EngineeringData.Commands.Addin:ScriptQualifier_17_0_0_166")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.169");
            this.TargetFrameworkVersion = new Version(17, 0, 123, 0);
            this.PersistenceScope = PersistenceScope.ModelAddin;
            this.Description = "Change set qualifier command when used to add/remove field variables";
        }

        /// <summary>
        /// Takes each recorded command in turn and returns it either as it was, with its arguments
        /// rewritten, or replaced by a new command.
        /// </summary>
        public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
        {
            // The qualifier path runs when either the command name or the bound member name
            // matches; only commands matching neither take the scrubbing branch.
            if (oldCmdInvokeInfo.CommandName != "SetTabularDataQualifier" && 
                oldCmdInvokeInfo.BoundMemberName != "SetQualifier")
            {
                // ProcessObject changes lists and dictionaries in place and returns the same
                // instance, so these assignments keep the original argument objects.
                oldCmdInvokeInfo.PositionalArguments = (IList<object>)ProcessObject(oldCmdInvokeInfo.PositionalArguments);
                oldCmdInvokeInfo.NamedArguments = (IDictionary<string, object>)ProcessObject(oldCmdInvokeInfo.NamedArguments);
                return oldCmdInvokeInfo;
            }

            string qualifier = null;
            if (oldCmdInvokeInfo.PositionalArguments != null)
            {
                // Positional arguments are searched before named ones, and the first value whose
                // text contains "Field Variable" is used.
                object qualObj = oldCmdInvokeInfo.PositionalArguments.FirstOrDefault(arg => arg != null && arg.ToString().Contains("Field Variable"));
                if (qualObj != null)
                {
                    qualifier = qualObj.ToString();
                }
            }

            if (string.IsNullOrEmpty(qualifier) && oldCmdInvokeInfo.NamedArguments != null)
            {
                object qualObj = oldCmdInvokeInfo.NamedArguments.Values.FirstOrDefault(arg => arg != null && arg.ToString().Contains("Field Variable"));
                if (qualObj != null)
                {
                    qualifier = qualObj.ToString();
                }
            }

            // A qualifier command that does not mention a field variable needs no migration.
            if (string.IsNullOrEmpty(qualifier))
            {
                return oldCmdInvokeInfo;
            }

            // The field name is taken before "Field Variable" is stripped; for example,
            // "Temperature Field Variable" gives field "Temperature" and qualifier "Temperature".
            string fieldName = FieldName(qualifier);
            qualifier = qualifier.Replace("Field Variable", string.Empty).Trim();
            DataReference dataRef = oldCmdInvokeInfo.BoundToObjectReference as DataReference;
            // The bound reference may point directly at property data or at the property that owns
            // it, so it is tried as property data first.
            var materialData = Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.TryBind<EngineeringData.Material.IMaterialPropertyData>(dataRef);
            if (materialData == null)
            {
                var prop = Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.TryBind<EngineeringData.Material.IMaterialProperty>(dataRef);
                if (prop == null)
                {
                    return oldCmdInvokeInfo;
                }
                // With several data entries the right one is chosen by the "Behavior" value in the
                // command's sheet-qualifier dictionary.
                if (prop.MaterialPropertyDatas.Count > 1)
                {
                    IDictionary customData = null;
                    if (oldCmdInvokeInfo.NamedArguments != null)
                    {
                        customData = oldCmdInvokeInfo.NamedArguments["SheetQualifiers"] as IDictionary;
                    }
                    if (customData == null && oldCmdInvokeInfo.PositionalArguments != null)
                    {
                        // If there are no named arguments, the first positional dictionary is
                        // taken as the sheet qualifiers.
                        customData = oldCmdInvokeInfo.PositionalArguments.FirstOrDefault(arg => arg is IDictionary) as IDictionary;
                    }
                    if (customData == null)
                    {
                        return oldCmdInvokeInfo;
                    }
                    string behaviorType = customData["Behavior"].ToString();
                    materialData = prop.GetMaterialPropertyDataByType(prop.TypeName, string.Empty, behaviorType);
                }
                else if (prop.MaterialPropertyDatas.Count == 1)
                {
                    // A property with exactly one data entry uses it directly, without any
                    // behavior lookup.
                    materialData = prop.MaterialPropertyDatas.Get(0) as Material.MaterialPropertyDataClass;
                }
                // This also covers a property with no data entries, and a behavior lookup that
                // found nothing.
                if (materialData == null)
                {
                    return oldCmdInvokeInfo;
                }
            }

            string setFieldVariable = null;
            if (oldCmdInvokeInfo.PositionalArguments != null)
            {
                // The Yes/No value records whether the field variable was being switched on or
                // off; it is searched for positionally first, then among the named values.
                object setFieldVarObj = oldCmdInvokeInfo.PositionalArguments.FirstOrDefault(arg => arg != null && (arg.ToString() == "Yes" || arg.ToString() == "No"));
                if (setFieldVarObj != null)
                {
                    setFieldVariable = setFieldVarObj.ToString();
                }
            }
            if (string.IsNullOrEmpty(setFieldVariable) && oldCmdInvokeInfo.NamedArguments != null)
            {
                object setFieldVarObj = oldCmdInvokeInfo.NamedArguments.Values.FirstOrDefault(arg => arg != null && (arg.ToString() == "Yes" || arg.ToString() == "No"));
                if (setFieldVarObj != null)
                {
                    setFieldVariable = setFieldVarObj.ToString();
                }
            }
            if (String.IsNullOrEmpty(setFieldVariable))
            {
                return oldCmdInvokeInfo;
            }

            // "No" becomes a deletion of the existing variable of that field on the resolved data.
            if (setFieldVariable == "No")
            {
                var varRef = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(materialData.GetMaterialVariableByType(fieldName));
                return new CommandInvokeInfo("Delete", null, null, varRef);
            }

            // "Yes" becomes creation of an independent variable on the property data, which keeps
            // the stripped qualifier under "Field Variable".
            var newRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(materialData);
            var newArgs = new Melmedex.Core.Commands.CommandManager.ArgDictionary
            {
                ["Name"] = fieldName,
                ["CustomData"] = GetCustomData(fieldName),
                ["Qualifiers"] = new Dictionary<string, string> { { "Field Variable", qualifier } }
            };
            return new CommandInvokeInfo("CreateVariable", null, newArgs, newRef);
        }

        /// <summary>
        /// Checks run in order, so text containing both "Temperature" and "Shear" maps to
        /// "Temperature"; unmatched text gives null.
        /// </summary>
        private string FieldName(string qualifier)
        {
            if (qualifier.Contains("Temperature"))
            {
                return "Temperature";
            }
            if (qualifier.Contains("Shear"))
            {
                return "Shear Angle";
            }
            if (qualifier.Contains("Degradation"))
            {
                return "Degradation Factor";
            }
            return null;
        }

        /// <summary>
        /// Every variable is marked independent; Temperature and Shear Angle also get a quantity
        /// type, while Degradation Factor and unknown names get nothing more.
        /// </summary>
        private Dictionary<string, string> GetCustomData(string name)
        {
            var dict = new Dictionary<string, string> { { "Independent", "True" } };

            switch (name)
            {
                case "Degradation Factor":
                    break;
                case "Temperature":
                    dict.Add("Quantity Type", "Temperature");
                    break;
                case "Shear Angle":
                    dict.Add("Quantity Type", "Angle");
                    break;
                default: 
                    break;
            }
            return dict;
        }

        private object ProcessObject(object toProcess)
        {
            if (toProcess == null)
            {
                return null;
            }

            // Strings come back as they are and stop the chain; lists and dictionaries are
            // processed in place; any other value is returned unchanged.
            return ProcessString(toProcess as string) ?? ProcessList(toProcess as IList) ?? ProcessDictionary(toProcess as IDictionary) ?? toProcess;
        }

        private object ProcessDictionary(IDictionary toProcess)
        {
            if (toProcess == null)
            {
                return null;
            }
            bool containsFieldVariable = false;
            // Keys are copied first because the dictionary is changed inside both loops, and
            // changing it while enumerating its own Keys would throw.
            var keys = toProcess.Keys.Cast<object>().ToList();
            foreach (var key in keys)
            {
                // A key equal to "Field Variable" is kept; only longer keys that contain it are
                // removed.
                if (key.ToString().Contains("Field Variable") && key.ToString() != "Field Variable")
                {
                    toProcess.Remove(key);
                    containsFieldVariable = true;
                }
            }
            // Removed field-variable keys are replaced by one fixed set of settings; in this
            // branch the remaining values are not walked.
            if (containsFieldVariable)
            {
                toProcess.Add("Field Variable Compatible", "True");
                toProcess.Add("AlgorithmType", "Linear");
                toProcess.Add("Normalized", "False");
                toProcess.Add("Quantized", "False");
                toProcess.Add("Cached", "False");
            }
            else
            {
                // Each key and its value are removed and added again after processing, so nested
                // lists and dictionaries under this dictionary are rewritten too.
                foreach (var key in keys)
                {
                    object value = toProcess[key];
                    toProcess.Remove(key);
                    toProcess.Add(ProcessObject(key), ProcessObject(value));
                }
            }
            return toProcess;
        }

        private object ProcessList(IList toProcess)
        {
            if (toProcess == null)
            {
                return null;
            }
            // Every non-null element is passed on, so nested lists and dictionaries are processed
            // too.
            for (int i = 0; i < toProcess.Count; i++)
            {
                var item = toProcess[i];
                // Null elements stay where they are.
                if (item != null)
                {
                    toProcess[i] = ProcessObject(item);
                }
            }
            return toProcess;
        }

        /// <summary>
        /// Returns its input unchanged, so a non-null string ends the null-coalescing chain in
        /// ProcessObject.
        /// </summary>
        private object ProcessString(string toProcess)
        {
            return toProcess;
        }
    }
}
