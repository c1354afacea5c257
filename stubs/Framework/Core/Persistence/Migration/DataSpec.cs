// Host stand-in: the description of one command argument.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public class DataSpec
    {
        public string Name { get; set; }
        public string PropertyOfEntity { get; set; }
    }
}
