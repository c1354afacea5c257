// Host stand-in: members part 002 calls.
namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public string AwpRootEnvironmentVariableName { get { return "MELMEDEX_INSTALL_ROOT"; } }
    }
}
