using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>
    /// Function pointer that takes a DataSpec
    /// as an argument and returns nothing.
    /// If you want mutate a DataSpec, you pass
    /// this in to a function that expects one.
    /// </summary>
    /// <param name="dataSpec">What you want mutated</param>
    public delegate void ApplyApplicabilityChangeToMember(DataSpec dataSpec);
}
