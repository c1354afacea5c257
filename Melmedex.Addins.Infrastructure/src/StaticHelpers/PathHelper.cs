using System.IO;

using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
	/// <summary>
	/// The cached folders are resolved once by the static initializer, including their existence
	/// checks. Folders created after first use of this class are not picked up while the process
	/// runs.
	/// </summary>
	public static class PathHelper
	{
		/// <summary>
		/// Static fields initialize in textual order, so each field below may read only the fields
		/// declared above it. A null install directory, or a platform MelmedexWBPlatformDirectory
		/// rejects, makes the type initializer fail. Every member of this class then throws
		/// TypeInitializationException.
		/// </summary>
		private static readonly string installDirectory = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
		private static readonly string addinsBaseDirectory = GetAddinsBaseDirectory();
		private static readonly string melmedexBinDirectory = GetMelmedexBinDirectory();
		private static readonly string melmedexWBBinDirectory = GetMelmedexWBBinDirectory();
		/// <summary>
		/// GetMelmedexWBPlatformBinDirectory reads melmedexWBBinDirectory, so this field must stay
		/// below that one. Placed above it, it would see null and quietly return null.
		/// </summary>
		private static readonly string melmedexWBPlatformBinDirectory = GetMelmedexWBPlatformBinDirectory();
		private static readonly string melmedexWBPlatformExeDirectory = GetMelmedexWBPlatformExeDirectory();

		/// <summary>
		/// These are constants, so the static initializers above can use them even though they are
		/// declared later.
		/// </summary>
		private const string MelmedexWBWindows32Directory = "intel";
		private const string MelmedexWBWindows64Directory = "winx64";
		private const string MelmedexWBLinux32Directory = "linia32";
		private const string MelmedexWBLinux64Directory = "linx64";

		private static string MelmedexWBPlatformDirectory
		{
			get
			{
				switch (System.Environment.OSVersion.Platform)
				{
					case System.PlatformID.Win32NT:

						// IntPtr.Size reflects the process bitness, not the operating system. A
						// 32-bit process on 64-bit Windows gets "intel".
						switch (System.IntPtr.Size)
						{
							case 4:
								return MelmedexWBWindows32Directory;
							case 8:
								return MelmedexWBWindows64Directory;
						}

						break;
					case System.PlatformID.Unix:

						switch (System.IntPtr.Size)
						{
							case 4:
								return MelmedexWBLinux32Directory;
							case 8:
								return MelmedexWBLinux64Directory;
						}

						break;
				}

				// Any other platform ID or pointer size reaches this line.
				throw new System.NotSupportedException("The current OS is not supported!");
			}
		}

		/// <summary>
		/// Gets the installed directory of the MELMEDEX Workbench.
		/// </summary>
		/// <value>The installed MELMEDEX Workbench directory.</value>
		public static string InstallDirectory
		{
			get { return installDirectory; }
		}

		/// <summary>
		/// Gets the static bin directory where static AddIns binaries are located.
		/// </summary>
		/// <value>The AddIns directory.</value>
		public static string AddinsBaseDirectory
		{
			get { return addinsBaseDirectory; }
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench platform dependent binary directory.
		/// </summary>
		/// <value>The platform dependent bin directory.</value>
		public static string MelmedexWBBinDirectory
		{
			get { return melmedexWBPlatformBinDirectory; }
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench platform dependent executable directory.
		/// </summary>
		/// <value>The platform dependent executable directory.</value>
		public static string MelmedexWBExeDirectory
		{
			get { return melmedexWBPlatformExeDirectory; }
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench managed binary directory.
		/// </summary>
		/// <value>The managed binary directory.</value>
		public static string MelmedexWBManagedBinDirectory
		{
			get { return melmedexWBBinDirectory; }
		}

		/// <summary>
		/// Gets the melmedex BinDirectory.
		/// </summary>
		/// <value>The melmedex BinDirectory.</value>
		public static string MelmedexBinDirectory
		{
			get { return melmedexBinDirectory; }
		}

		/// <summary>
		/// Gets the directory for the add-ins per user bin location.
		/// </summary>
		/// <param name="addinDirectoryName">The name of the addin directory to find.</param>
		/// <returns>The directory for the add-ins per user bin location.</returns>
		public static string GetAddinsBinDirectory(string addinDirectoryName)
		{
            string rval = Path.Combine(addinsBaseDirectory, addinDirectoryName);
            rval = Path.Combine(rval, "bin");
            // The path is addins\name\bin\platform, with the platform name taken from
            // ApplicationConfiguration rather than MelmedexWBPlatformDirectory. Existence is
            // checked on every call, and a missing folder gives null.
            rval = Path.Combine(rval, ApplicationConfiguration.DefaultConfiguration.Platform);

            if (!Directory.Exists(rval))
            {
                return null;   
            }

            return rval;
		}

		/// <summary>
		/// Gets the base directory for the add-ins.
		/// </summary>
		/// <returns>The base directory for the add-ins.</returns>
		private static string GetAddinsBaseDirectory()
		{
			return Path.Combine(installDirectory, "Addins");
		}

		/// <summary>
		/// Gets the melmedex BinDirectory.
		/// </summary>
		/// <returns>The melmedex BinDirectory</returns>
		private static string GetMelmedexBinDirectory()
		{
			// Unlike the other folders, this one has no existence check, so the path is returned
			// even when it does not exist.
			return Path.Combine(
				Path.Combine(Path.Combine(installDirectory, "melmedex"),
					 "bin"),
				MelmedexWBPlatformDirectory);
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench managed binary directory.
		/// </summary>
		/// <returns>The MELMEDEX Workbench managed binary directory, or null when it does not exist.</returns>
		private static string GetMelmedexWBBinDirectory()
		{
			string rval = Path.Combine(installDirectory, "aisol");
			rval = Path.Combine(rval, "bin");

            if (!Directory.Exists(rval))
            {
                return null;
            }

            return rval;
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench platform dependent binary directory.
		/// </summary>
		/// <returns>The platform dependent binary directory, or null when it does not exist.</returns>
		private static string GetMelmedexWBPlatformBinDirectory()
		{
			// If the managed bin folder is missing, this folder is null too.
			if (melmedexWBBinDirectory == null)
			{
				return null;
			}

			string rval = Path.Combine(melmedexWBBinDirectory, MelmedexWBPlatformDirectory);

			if (!Directory.Exists(rval))
			{
				return null;
			}

			return rval;
		}

		/// <summary>
		/// Gets the MELMEDEX Workbench platform dependent executable directory.
		/// </summary>
		/// <returns>The platform dependent executable directory, or null when it does not exist.</returns>
		private static string GetMelmedexWBPlatformExeDirectory()
		{
			string rval = Path.Combine(installDirectory, "aisol");
			rval = Path.Combine(rval, "CommonFiles");
			rval = Path.Combine(rval, MelmedexWBPlatformDirectory);

			if (!Directory.Exists(rval))
            {
                return null;
            }

            return rval;
		}

        /// <summary>
        /// Generates a relative path based on a contextual folder and the given file.
        /// </summary>
        /// <param name="file">The file path to be relative.</param>
        /// <param name="folder">The folder that is the context for the relative file path.</param>
        /// <returns>A file path relative to the given folder.</returns>
        public static string GetRelativePath(string file, string folder)
        {
            // Use the dot semantics to retrieve a relative path
            var pathUri = new System.Uri(file);

            // Folders must end in a slash
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // Without the trailing separator, the Uri treats the folder's last segment as a
                // file. For file C:\a\b\c.txt and folder C:\a\b, the result would be b\c.txt
                // instead of c.txt.
                folder += Path.DirectorySeparatorChar;
            }

            var folderUri = new System.Uri(folder);
            // Both arguments must be absolute paths, or the Uri constructor throws
            // UriFormatException. Unescaping turns %20 and similar escapes back into characters,
            // and '/' becomes the platform separator.
            return System.Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }
	}
}
