/*
 * Walks every argument of a recorded script command, recursing into nested lists and dictionaries,
 * and edits the dictionaries that describe field variables. MigrateCommand hands the positional
 * and the named arguments to ProcessObject, which dispatches by runtime type. ProcessList and
 * ProcessDictionary change their collections in place and return the same instance, so the
 * assignments back onto the command keep the original objects. A dictionary marked "Field Variable
 * Compatible" loses its algorithm, normalization, quantization and caching settings. One that
 * names a "Field Variable" gains default data, units and limits, and any other dictionary has its
 * keys and values processed in turn.
 */
using Melmedex.EngineeringData.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence.Migration;
using System;
using System.Collections;
using System.Linq;
using Melmedex.Core.Persistence;

namespace Melmedex.EngineeringData.Commands.ScriptMigrationHandlers
{
    public class ScriptMigrationHandler_17_0_0_245 : MigrationHandlerBase, IScriptCommandMigrationHandler
    {
        public ScriptMigrationHandler_17_0_0_245()
            : base("Melmedex.EngineeringData.Commands.Addin:ScriptQualifier_17_0_0_245")
        {
            TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.245");
            TargetFrameworkVersion = new Version("17.0.201.0");
            PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.User;
            Description = "Change set qualifier command when used to add/remove field variables";
        }

        /// <summary>
        /// The as casts give back the very collections passed in, because processing never replaces
        /// a list or dictionary object; a null argument set stays null.
        /// </summary>
        public CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, IProtectedContext context)
        {
            oldCmdInvokeInfo.PositionalArguments = ProcessObject(oldCmdInvokeInfo.PositionalArguments) as System.Collections.Generic.IList<object>;
			oldCmdInvokeInfo.NamedArguments = ProcessObject(oldCmdInvokeInfo.NamedArguments) as System.Collections.Generic.IDictionary<string,object>;

            return oldCmdInvokeInfo;
        }

        private object ProcessObject(object toProcess)
        {
            if (toProcess == null)
                return null;

            // A non-null string comes back from ProcessString and ends the chain. For other types,
            // each failed cast yields null and passes on, and values that are neither lists nor
            // dictionaries are returned as they are.
            return ProcessString(toProcess as string) ??
                ProcessList(toProcess as IList) ??
                ProcessDictionary(toProcess as IDictionary) ??
                toProcess;
        }

        private object ProcessDictionary(IDictionary toProcess)
        {
            if (toProcess == null)
                return null;

            bool isFieldVariable = false;
            string fieldVariable = null;
            // Keys are copied to a list so the loops below can change the dictionary while walking
            // it; keys are matched by ToString, and fieldVariable stays null when the value is not
            // a string.
            foreach (var key in toProcess.Keys.Cast<object>().ToList())
            {
                if (key.ToString() == "Field Variable Compatible")
                {
                    isFieldVariable = true;
                }

                if (key.ToString() == "Field Variable")
                {
                    fieldVariable = toProcess[key] as string;
                }
            }

            // The compatible marker takes priority, so such a dictionary gets no defaults even if
            // it also names a Field Variable.
            if (isFieldVariable)
            {
                foreach (var key in toProcess.Keys.Cast<object>().ToList())
                {
                    // A key containing the text only triggers removal of the exact key name, e.g.
                    // a key "CachedValue" removes "Cached" if present, not itself.
                    if (key.ToString().Contains("AlgorithmType"))
                    {
                        toProcess.Remove("AlgorithmType");
                    }
                    if (key.ToString().Contains("Normalized"))
                    {
                        toProcess.Remove("Normalized");
                    }
                    if (key.ToString().Contains("Quantized"))
                    {
                        toProcess.Remove("Quantized");
                    }
                    if (key.ToString().Contains("Cached"))
                    {
                        toProcess.Remove("Cached");
                    }
                }
            }
            else if (fieldVariable != null)
            {
                // Defaults per variable: Temperature gets "22.0" in C, the shear angle "0" in
                // degree, the degradation factor "1" with empty units, and any other name only
                // Default Data "0" with no units.
                switch (fieldVariable)
                {
                    case "Temperature":
                        toProcess.Add("Default Data", "22.0");
                        toProcess.Add("Field Units", "C");
                        break;
                    case "_FVShearAngle":
                        toProcess.Add("Default Data", "0");
                        toProcess.Add("Field Units", "degree");
                        break;
                    case "_FVDegradationFactor":
                        toProcess.Add("Default Data", "1");
                        toProcess.Add("Field Units", "");
                        break;
                    default:
                        toProcess.Add("Default Data", "0");
                        break;
                }

                // Every named field variable then gets the three Program Controlled settings.
                toProcess.Add("Resolution", "Program Controlled");
                toProcess.Add("Upper Limit", "Program Controlled");
                toProcess.Add("Lower Limit", "Program Controlled");
            }
            else
            {
                // Each entry is removed and re-added with its processed key and value, so nested
                // collections are reached; removing first means the Add never meets the key it
                // replaces.
                foreach (var key in toProcess.Keys.Cast<object>().ToList())
                {
                    var value = toProcess[key];
                    toProcess.Remove(key);
                    toProcess.Add(ProcessObject(key), ProcessObject(value));
                }
            }

            return toProcess;
        }

        private object ProcessList(IList toProcess)
        {
            if (toProcess == null)
                return null;

            // Every non-null element is passed on, so nested lists and dictionaries are processed
            // too.
            for (int i = 0; i < toProcess.Count; i++)
            {
                object arg = toProcess[i];
                if (arg != null)
                {
                    toProcess[i] = ProcessObject(arg);
                }
            }
            return toProcess;
        }

        /// <summary>
        /// Strings pass through unchanged, and returning the input is what stops the ProcessObject
        /// chain for any non-null string.
        /// </summary>
        private object ProcessString(string toProcess)
        {
            return toProcess;
        }
    }
}
