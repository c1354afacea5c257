// Host stand-in: the state of one feature flag.
namespace Melmedex.Utilities
{
    public partial class FeatureState
    {
        public FeatureState(bool isEnabled) { IsEnabled = isEnabled; }
        public bool IsEnabled { get; private set; }
    }
}
