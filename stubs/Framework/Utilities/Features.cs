// Host stand-in: feature flags; every flag is off unless set.
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    public class Features
    {
        public static Features Current { get; } = new Features();
        private readonly Dictionary<string, bool> _states = new Dictionary<string, bool>();
        public FeatureState GetFeatureState(string name) { bool on; return new FeatureState(_states.TryGetValue(name, out on) && on); }
        public void SetFeatureState(string name, bool enabled) { _states[name] = enabled; }
    }

    public class FeatureState
    {
        public FeatureState(bool enabled) { IsEnabled = enabled; }
        public bool IsEnabled { get; private set; }
    }
}
