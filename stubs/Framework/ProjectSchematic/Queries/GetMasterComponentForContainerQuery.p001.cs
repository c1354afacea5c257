// Host stand-in: members part 001 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetMasterComponentForContainerQuery
    {
        public static DataReference InvokeAndWait(DataContainerReference Container) { return InvokeAndWait(CurrentContext.AsQueryContext, Container); }
    }
}
