// Host stand-in: the feature flags (all off unless named in the MELMEDEX_FEATURES variable, comma-separated, or switched on in code).
using System;
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    public partial class Features
    {
        public static Features Current { get; } = new Features();

        public HashSet<string> Enabled { get; } = new HashSet<string>((Environment.GetEnvironmentVariable("MELMEDEX_FEATURES") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

        public FeatureState GetFeatureState(string name) { return new FeatureState(Enabled.Contains(name)); }
    }
}
