using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Returns the component solve settings entity of a Polyflow Solution container (the infrastructure query,
    /// registered for this add-in).
    /// </summary>
    [Query(BaseGetComponentSolveSettingsQuery.QueryName, Namespace = "Polyflow", Exposure = ExposureLevel.Internal)]
    public class GetSolutionSettingsQuery : BaseGetComponentSolveSettingsQuery
    {
    }
}
