// Host stand-in: members part 005 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary
    {
        public static implicit operator Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>(SourceContainerDictionary sources)
        {
            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>(sources);
        }
    }
}
