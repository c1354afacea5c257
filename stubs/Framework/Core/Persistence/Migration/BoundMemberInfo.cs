// Host stand-in: a member access on a journal object, for member migration.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public class BoundMemberInfo
    {
        public string BoundMemberPath { get; set; }
        public object BoundToObjectReference { get; set; }
        public bool SkipExecution { get; set; }
    }
}
