// Host stand-in: helpers on containers part 002 calls.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public static class DataContainerExtensions
    {
        public static string GetTypeString(this IDataContainer container) { return container.TypeString; }
    }
}
