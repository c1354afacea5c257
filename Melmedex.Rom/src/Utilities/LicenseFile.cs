/*
 * Returns the embedded License.txt resource as a stream, named by this class's namespace plus the
 * file name, or null if no such resource exists.
 */
using System.IO;
using System.Reflection;

namespace Melmedex.Rom.Utilities
{
    public static class LicenseFile
    {
        public const string FileName = @"License.txt";

        public static Stream GetContent()
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream($@"{typeof(LicenseFile).Namespace}.{FileName}");
        }
    }
}
