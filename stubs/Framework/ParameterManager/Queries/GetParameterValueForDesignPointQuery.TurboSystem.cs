// Host stand-in: members part 005 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public partial class GetParameterValueForDesignPointQuery
    {
        public static object InvokeAndWait(DataReference DesignPoint, DataReference Parameter) { return InvokeAndWait(CurrentContext.AsQueryContext, DesignPoint, Parameter); }
    }
}
