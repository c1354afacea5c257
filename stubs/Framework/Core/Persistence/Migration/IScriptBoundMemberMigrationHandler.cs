// Host stand-in: rewrites a member access in a journal.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public interface IScriptBoundMemberMigrationHandler
    {
        BoundMemberInfo MigrateBoundMember(BoundMemberInfo boundMemberInfo, Melmedex.Core.Commands.IProtectedContext commandContext);
    }
}
