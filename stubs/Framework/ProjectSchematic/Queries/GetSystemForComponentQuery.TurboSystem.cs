// Host stand-in: members part 005 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSystemForComponentQuery
    {
        public static DataReference InvokeAndWait(DataReference Component) { return InvokeAndWait(CurrentContext.AsQueryContext, Component); }
    }
}
