// Host stand-in: the feature flags; every flagged feature is on and stable.
namespace Melmedex.Utilities
{
    public class Features
    {
        public static Features Current { get; } = new Features();
        public FeatureState GetFeatureState(string flag) { return new FeatureState(true, FeatureLevel.Stable); }
    }
}
