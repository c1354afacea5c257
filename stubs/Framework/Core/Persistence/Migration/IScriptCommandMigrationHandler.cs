// Host stand-in: rewrites a journal command call.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public interface IScriptCommandMigrationHandler
    {
        CommandInvokeInfo MigrateCommand(CommandInvokeInfo oldCmdInvokeInfo, Melmedex.Core.Commands.IProtectedContext context);
    }
}
