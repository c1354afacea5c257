// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.ProjectSchematic
{
    public partial class SystemTemplateRecord
    {
        public string SystemHelpId { get; set; }
    }
}
