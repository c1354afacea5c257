// Host stand-in: the middle tier's script migration. A journal gives the version that wrote it (SetScriptVersion);
// each command call it makes then passes through the registered script command migration handlers whose target
// framework version is newer than that, in the order they were registered.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Persistence.Migration
{
    [Command("SetScriptVersion", Exposure = ExposureLevel.Public)]
    public partial class SetScriptVersionCommand : ICommand
    {
        [Parameter] public string Version;

        public void Execute(IFullContext context) { ScriptMigration.Version = new Version(Version); }
    }

    public static class ScriptMigration
    {
        /// <summary>The version of the running journal; none (calls pass unchanged) until the journal gives one.</summary>
        public static Version Version { get; set; }

        /// <summary>The command call as the handlers newer than the journal leave it.</summary>
        public static CommandInvokeInfo Migrate(MigrationManager manager, string name, IDictionary<string, object> arguments, IProtectedContext context)
        {
            var call = new CommandInvokeInfo(name, null, arguments, null);
            if (Version == null) return call;
            foreach (var handler in manager.Handlers.Where(h => h is IScriptCommandMigrationHandler && h.TargetFrameworkVersion > Version).ToList())
                call = ((IScriptCommandMigrationHandler)handler).MigrateCommand(call, context) ?? call;
            return call;
        }
    }
}
