// Host stand-in: the upstream containers of a container, by the data type they provide.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public class SourceContainerDictionary : Dictionary<string, List<DataContainerReference>> { }
}
