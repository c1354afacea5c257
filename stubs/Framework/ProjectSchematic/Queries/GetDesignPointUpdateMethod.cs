// Host stand-in: the query giving how design points are updated ("Local" in the stand-in).
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetDesignPointUpdateMethod", Exposure = ExposureLevel.Public)]
    public partial class GetDesignPointUpdateMethod : IQuery
    {
        [Parameter(IsReturnValue = true)] public Output<string> Method;

        public void Execute(IQueryContext context) { Method.Set("Local"); }

        public static string InvokeAndWait(IQueryContext context)
        {
            var query = new GetDesignPointUpdateMethod();
            context.InvokeAsync(query).Wait();
            return query.Method.Get();
        }
    }
}
