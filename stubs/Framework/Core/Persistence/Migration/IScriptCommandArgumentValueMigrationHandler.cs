// Host stand-in: rewrites the argument values of a journal command call.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public interface IScriptCommandArgumentValueMigrationHandler
    {
        CommandInvokeArgumentInfo MigrateCommandArgumentValue(CommandInvokeArgumentInfo commandInvokeArgInfo, Melmedex.Core.Commands.IProtectedContext commandContext);
    }
}
