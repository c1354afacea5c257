// Host stand-in: the handler of a data object's property changes made by users.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public delegate void PropertiesModifiedHandler(DataObject obj, string[] propNames, string[] memberPaths,
        Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified);
}
