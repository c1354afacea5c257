// Host stand-in: the state of one feature flag.
namespace Melmedex.Utilities
{
    public partial class FeatureState
    {
        public FeatureState(bool isEnabled) : this(isEnabled, FeatureLevel.Stable) { }
        public FeatureState(bool isEnabled, FeatureLevel level) { IsEnabled = isEnabled; Level = level; }
        public bool IsEnabled { get; private set; }
        public FeatureLevel Level { get; private set; }
    }
}
