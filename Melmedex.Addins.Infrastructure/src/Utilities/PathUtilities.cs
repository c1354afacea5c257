using System;
using System.IO;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Internal utilities related to analyzing paths.
    /// </summary>
    public static class PathUtilities
    {
        #region Static Methods

        /// <summary>
        /// Checks a full path name to see if it is located under a directory (including subdirectories).
        /// </summary>
        /// <param name="fullFilePath">
        /// The full path name to check against. This value cannot be null or empty.
        /// </param>
        /// <param name="workingDirectory">
        /// The root path at which to check if fullFilePath is located. This value
        /// cannot be null or empty.
        /// </param>
        /// <returns>Whether the specified file is located under the specified directory.</returns>
        public static bool PathIsRelativeToDirectory(
            string fullFilePath, string workingDirectory)
        {
            // The trailing separator added here stops partial-name matches. "C:\work" becomes
            // "C:\work\", so "C:\work2\a.txt" does not count as under it. Case is ignored using
            // the current culture.
            string directoryToCheckAgainst = NormalizeWorkingDirectoryForCompare(workingDirectory);

            // Only the file path has quotes trimmed and, on Unix, backslashes converted. The
            // directory gets just the alternate separator replacement and a trailing separator.
            var result = NormalizeFilePathForCompare(fullFilePath).StartsWith(
                directoryToCheckAgainst,
                StringComparison.CurrentCultureIgnoreCase);

            return result;
        }

        /// <summary>
        /// Checks a full directory name to see if it is rooted under another directory.
        /// </summary>
        /// <param name="fullDirectoryPath">
        /// The full directory path name to check against. This value cannot be null or empty.
        /// </param>
        /// <param name="rootDirectory">
        /// The root directory at which to check if fullDirectoryPath is rooted. This value
        /// cannot be null or empty.
        /// </param>
        /// <returns>Whether the specified directory is rooted under the specified directory.</returns>
        public static bool IsDirectoryRooted(
            string fullDirectoryPath, string rootDirectory)
        {
            // Empty strings are rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(fullDirectoryPath))
            {
                throw new ArgumentNullException("fullDirectoryPath");
            }

            if (string.IsNullOrEmpty(rootDirectory))
            {
                throw new ArgumentNullException("rootDirectory");
            }

            // Can't possibly "contain" another if it's shorter, so just bail
            if (rootDirectory.Length > fullDirectoryPath.Length)
            {
                return false;
            }

            string directoryToCheckAgainst = NormalizeWorkingDirectoryForCompare(rootDirectory);

            // Both sides get a trailing separator, so a directory counts as rooted under itself:
            // "C:\work" against "C:\work" gives true.
            var result = NormalizeWorkingDirectoryForCompare(fullDirectoryPath).StartsWith(
                directoryToCheckAgainst,
                StringComparison.CurrentCultureIgnoreCase);

            return result;
        }

        /// <summary>
        /// Normalizes a file path for comparison purposes.
        /// 
        /// Namely:
        /// This method trims off quotes.
        /// It will check to see if any forward slashes (alternate directory separators on windows)
        /// are present and convert any it finds to backward slashes.
        /// It will then check the platform.  If on linux and backslashes are present, it will convert
        /// those to forward slashes.
        /// 
        /// Typically this method will be called before calling any other methods 
        /// </summary>
        /// <param name="fullFilePath">The full file path to normalize.  This cannot be null.</param>
        /// <returns>The normalized file path.</returns>
        public static string NormalizeFilePathForCompare(string fullFilePath)
        {
            if (string.IsNullOrEmpty(fullFilePath))
            {
                throw new ArgumentNullException("fullFilePath");
            }

            string normalizedPath = fullFilePath;

            // Only double quotes are trimmed, from both ends.
            normalizedPath = normalizedPath.Trim('\"');

            // On Windows "/" becomes "\". The backslash branch below runs only when no alternate
            // separator was present.
            if (normalizedPath.Contains(Path.AltDirectorySeparatorChar))
            {
                normalizedPath = normalizedPath.Replace(Path.AltDirectorySeparatorChar,
                                                        Path.DirectorySeparatorChar);
            }
            else if (Environment.OSVersion.Platform == PlatformID.Unix
                && normalizedPath.Contains('\\'))
            {
                normalizedPath = normalizedPath.Replace('\\',
                                                        Path.DirectorySeparatorChar);
            }

            return normalizedPath;
        }

        /// <summary>
        /// Actions to normalize the working directory before attempting to compare.
        /// </summary>
        /// <param name="workingDirectory">Working directory to normalize.</param>
        /// <returns>A normalized working directory string.</returns>
        public static string NormalizeWorkingDirectoryForCompare(string workingDirectory)
        {
            if (string.IsNullOrEmpty(workingDirectory))
            {
                throw new ArgumentNullException("workingDirectory");
            }

            string result = workingDirectory;


            if (result.Contains(System.IO.Path.AltDirectorySeparatorChar))
            {
                result = result.Replace(System.IO.Path.AltDirectorySeparatorChar,
                                        System.IO.Path.DirectorySeparatorChar);
            }

            // A single separator is appended if missing, so on Windows "C:/work" becomes
            // "C:\work\". Quotes are not trimmed here.
            if (!result.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(),
                StringComparison.CurrentCultureIgnoreCase))
            {
                result = result + System.IO.Path.DirectorySeparatorChar;
            }

            return result;
        }
        #endregion
    }
}
