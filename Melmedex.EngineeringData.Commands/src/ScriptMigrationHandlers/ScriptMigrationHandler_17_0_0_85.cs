using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Utilities;
using System;

namespace Melmedex.EngineeringData.Commands.ScriptMigrationHandlers
{
    public class ScriptMigrationHandler_17_0_0_85 : MigrationHandlerBase, IScriptCommandMigrationHandler
    {

        #region fields

        private const string DefinitionMethod = "Definition";
        private const string MaterialPropertyDegradation = "Material Property Degradation";

        #endregion

        public ScriptMigrationHandler_17_0_0_85()
            : base("Melmedex.EngineeringData.Commands.Addin:ScriptQualifier_17_0_0_85")
        {
            TargetPersistableModelVersion = VersionUtils.StringToVersion("17.0.0.85");
            TargetFrameworkVersion = new Version("17.0.51.0");
            this.PersistenceScope = PersistenceScope.Scripting;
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
            var name = oldCmdInvokeInfo.CommandName;
            // A null or empty command name falls back to the bound member name.
            if (string.IsNullOrEmpty(name))
                name = oldCmdInvokeInfo.BoundMemberName;
            switch (name)
            {
                case "CreateProperty":
                case "GetPropertyData":
                    // The law name may appear as any positional argument or as the Name named
                    // argument. Both checks compare exactly and case-sensitively.
                    if ((oldCmdInvokeInfo.PositionalArguments != null
                            && oldCmdInvokeInfo.PositionalArguments.Contains("Damage Evolution Law"))
                        || (oldCmdInvokeInfo.NamedArguments != null
                            && oldCmdInvokeInfo.NamedArguments.ContainsKey("Name")
                            && oldCmdInvokeInfo.NamedArguments["Name"].ToString() == "Damage Evolution Law"))
                    {
                        // Add rejects a duplicate key, so the invocation must not already carry a
                        // Definition argument.
                        oldCmdInvokeInfo.NamedArguments.Add(DefinitionMethod, MaterialPropertyDegradation);
                    }
                    break;
            }

            // The same invocation object is returned whether or not it was changed.
            return oldCmdInvokeInfo;
        }

    }

}
