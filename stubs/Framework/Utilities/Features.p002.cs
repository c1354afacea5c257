// Host stand-in: members part 002 calls.
namespace Melmedex.Utilities
{
    public partial class Features
    {
        /// <summary>Reads the feature flags an add-in ships in its manifest (none are switched on by it in the stand-in).</summary>
        public void LoadFeaturesFromAssembly(System.Reflection.Assembly assembly, string manifest) { }
    }
}
