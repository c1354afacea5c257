// Host stand-in: the state of a feature flag.
namespace Melmedex.Utilities
{
    public class FeatureState
    {
        public FeatureState(bool isEnabled, FeatureLevel level) { IsEnabled = isEnabled; Level = level; }
        public bool IsEnabled { get; private set; }
        public FeatureLevel Level { get; private set; }
    }
}
