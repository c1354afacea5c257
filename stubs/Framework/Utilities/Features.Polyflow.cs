// Host stand-in: members part 003 calls.
using System.Reflection;

namespace Melmedex.Utilities
{
    public partial class Features
    {
        /// <summary>Feature definitions an add-in ships as an embedded resource; the stand-in takes the
        /// features from MELMEDEX_FEATURES only, so a definition file changes nothing.</summary>
        public void LoadFeaturesFromAssembly(Assembly assembly, string resourceName) { }
    }
}
