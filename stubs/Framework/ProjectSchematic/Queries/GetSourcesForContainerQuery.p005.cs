// Host stand-in: members part 005 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSourcesForContainerQuery
    {
        public static SourceContainerDictionary InvokeAndWait(DataContainerReference Container)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }
    }
}
