/*
 * Static class with no members, so it offers callers nothing to call.
 */
namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static class FeatureFlagHelper
    {
    }
}
