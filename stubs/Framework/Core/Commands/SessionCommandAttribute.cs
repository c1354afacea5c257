// Host stand-in: marks a command that runs outside the project (not journaled).
using System;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SessionCommandAttribute : Attribute
    {
        public string CommandName { get; set; }
        public string Namespace { get; set; }
        public Melmedex.Core.DataSpecs.ExposureLevel Exposure { get; set; }
    }
}
