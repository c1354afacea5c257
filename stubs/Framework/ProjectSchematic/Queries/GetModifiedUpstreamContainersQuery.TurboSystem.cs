// Host stand-in: members part 005 calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetModifiedUpstreamContainersQuery
    {
        /// <summary>The modified upstream containers of every transfer type, in one list.</summary>
        public static List<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return InvokeAndWait(context, Container, null).SelectMany(pair => pair.Value).Distinct().ToList();
        }
    }
}
