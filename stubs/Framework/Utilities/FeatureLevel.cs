// Host stand-in: how far a feature behind a flag is.
namespace Melmedex.Utilities
{
    public enum FeatureLevel
    {
        Development,
        ReleaseCandidate,
        Stable
    }
}
