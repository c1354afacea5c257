using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Collection of tools to read and write sec file types to/from disk.
    /// </summary>
    public static class SecBuilder
    {
        #region Constants

        /// <summary>
        /// Plugins live in sec/plugins and bootstrap modules in sec/bootstrap, both under the
        /// directory the helpers are given.
        /// </summary>
        internal const string PluginDirectoryName = "plugins";
        internal const string BootstrapDirectoryName = "bootstrap";
        internal const string SecDirectoryName = "sec";
        internal const string SecSolverPython = "secsolver.py";
        private const string SecSolverShell = "secsolver.sh";
        private const string SecSolverBatch = "secsolver.bat";

        /// <summary>
        /// These top-level solver scripts are always left out by the selective copy, whatever
        /// plugin list is passed.
        /// </summary>
        private static IEnumerable<string> GetSecFilesToSkip
        {
            get
            {
                yield return SecSolverPython;
                yield return SecSolverShell;
                yield return SecSolverBatch;
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Determines if there is a SEC inside the given working directory.
        /// </summary>
        /// <param name="workingDirectory">The directory to search.</param>
        /// <returns>Whether the SEC has been copied into the working directory.</returns>
        public static bool IsSecInWorkingDirectory(string workingDirectory)
        {
            // Only the presence of the sec subfolder is checked; its contents are not checked.
            return Directory.Exists(Path.Combine(workingDirectory, SecDirectoryName));
        }

        /// <summary>
        /// Gets the list of plugins that reside in the provided directory path.
        /// </summary>
        public static IEnumerable<string> GetPluginModules(string secDirectory)
        {
            // Returns module names without the .py extension, for example "foo" for
            // ".../sec/plugins/foo.py".
            return GetPluginModules(secDirectory, GetPluginFileNames);
        }

        /// <summary>
        /// Gets the list of bootstrap modules that reside in the provided directory path.
        /// </summary>
        public static IEnumerable<string> GetBootstrapModules(string secDirectory)
        {
            return GetPluginModules(secDirectory, GetBootstrapFileNames);
        }

        /// <summary>
        /// Gets the list of plugins that reside in the provided directory path.
        /// </summary>
        public static IEnumerable<string> GetPluginFileNames(string secDirectory)
        {
            // Returns full file paths, not names; they are built from the directory string exactly
            // as passed.
            return GetPluginFileNames(secDirectory, GetSecPluginDirectoryRelativeToDirectory);
        }

        /// <summary>
        /// Gets the list of bootstrap modules that reside in the provided directory path.
        /// </summary>
        public static IEnumerable<string> GetBootstrapFileNames(string secDirectory)
        {
            return GetPluginFileNames(secDirectory, GetSecBootstrapDirectoryRelativeToDirectory);
        }

        /// <summary>
        /// Returns the complete file path to a module, given the root directory and module name.
        /// </summary>
        public static string GetPluginModuleFilePathRelativeToDirectory(string directory, string moduleName)
        {
            // Example: "C:\src" and "foo" give "C:\src\sec\plugins\foo.py", the same form
            // Directory.GetFiles returns, so the skip-list match in RecursivelyCopyDirectory
            // works.
            return Path.Combine(GetSecPluginDirectoryRelativeToDirectory(directory), moduleName) + ".py";
        }

        /// <summary>
        /// Returns the complete file path to a module, given the root directory and module name.
        /// </summary>
        public static string GetBootstrapModuleFilePathRelativeToDirectory(string directory, string moduleName)
        {
            return Path.Combine(GetSecBootstrapDirectoryRelativeToDirectory(directory), moduleName) + ".py";
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified while selecting which plugins to use.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        /// <param name="pluginModuleNames">The names of the plugin modules that are needed for this run.</param>
        /// <param name="bootstrapModuleNames">The names of the bootstrap modules that are needed for this run.</param>
        public static void CopySecToWorkingDirectoryWithSelectivePlugins(string workingDirectory, 
                                                                         IEnumerable<string> pluginModuleNames,
                                                                         IEnumerable<string> bootstrapModuleNames)
        {
            // The SEC source is the configured source folder, not a caller-chosen one.
            CopySecToWorkingDirectoryWithSelectivePlugins(SecUtilities.GetSecSourceFolderPath(), workingDirectory, pluginModuleNames, bootstrapModuleNames);
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified while selecting which plugins to use.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="secSourceDirectory">The directory where the SEC source code resides.</param>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        /// <param name="pluginModuleNames">The names of the plugin modules that are needed for this run.</param>
        /// <param name="bootstrapModuleNames">The names of the bootstrap modules that are needed for this run.</param>
        public static void CopySecToWorkingDirectoryWithSelectivePlugins(string secSourceDirectory, 
                                                                         string workingDirectory, 
                                                                         IEnumerable<string> pluginModuleNames,
                                                                         IEnumerable<string> bootstrapModuleNames)
        {
            // An empty string also raises ArgumentNullException here.
            if (string.IsNullOrEmpty(secSourceDirectory))
            {
                throw new ArgumentNullException("secSourceDirectory");
            }

            // Every entry must be built from secSourceDirectory exactly as passed, because
            // skipping uses exact, case-sensitive string matching against enumerated paths.
            var filesToSkip = new List<string>();

            // Collect the plugins that aren't needed and are to be skipped.
            filesToSkip.AddRange(
                FunctionalOperations.Map((mName) => 
                                         GetPluginModuleFilePathRelativeToDirectory(secSourceDirectory, mName),
                                         DetermineModulesToSkip(secSourceDirectory,
                                                                pluginModuleNames,
                                                                GetPluginModules)));

            // Collect the bootstrap modules that aren't needed and are to be skipped.
            filesToSkip.AddRange(
                FunctionalOperations.Map((mName) => 
                                         GetBootstrapModuleFilePathRelativeToDirectory(secSourceDirectory, mName),
                                         DetermineModulesToSkip(secSourceDirectory, 
                                                                bootstrapModuleNames,
                                                                GetBootstrapModules)));
            
            // Collect the main secsolver.py or sh or bat
            filesToSkip.AddRange(
                FunctionalOperations.Map((fName) => 
                                         GetSecSolverFilePathRelativeToDirectory(secSourceDirectory, fName),
                                         GetSecFilesToSkip));

            // The working directory is expanded and validated only inside this call, after the
            // skip list is built.
            CopySecToWorkingDirectory(secSourceDirectory, workingDirectory, filesToSkip);
        }

        public static string GetSecSolverFilePathRelativeToDirectory(string directory, string fileName)
        {
            // The name is joined with a separator by plain concatenation, so a trailing separator
            // on directory would give a doubled separator and a path that no longer matches.
            return directory + System.IO.Path.DirectorySeparatorChar + fileName;
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        public static void CopySecToWorkingDirectory(string workingDirectory)
        {
            CopySecToWorkingDirectory(workingDirectory, new List<string>());
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified, except the files provided.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        /// <param name="filesToSkip">List of files that will not be copied over into the working directory.</param>
        public static void CopySecToWorkingDirectory(string workingDirectory, IEnumerable<string> filesToSkip)
        {
            CopySecToWorkingDirectory(SecUtilities.GetSecSourceFolderPath(), workingDirectory, filesToSkip);
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="secSourceDirectory">The directory where the SEC source code resides.</param>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        public static void CopySecToWorkingDirectory(string secSourceDirectory, string workingDirectory)
        {
            CopySecToWorkingDirectory(secSourceDirectory, workingDirectory, new List<string>());
        }

        /// <summary>
        /// Fully copies the SEC into the working directory specified, except the files provided.
        /// Modules with the same path and file name will be overwritten.
        /// </summary>
        /// <param name="secSourceDirectory">The directory where the SEC source code resides.</param>
        /// <param name="workingDirectory">The directory to copy the SEC into.</param>
        /// <param name="filesToSkip">List of files that will not be copied over into the working directory.</param>
        public static void CopySecToWorkingDirectory(string secSourceDirectory, string workingDirectory, IEnumerable<string> filesToSkip)
        {
            // A null or empty source is reported as ArgumentNullException, while an empty working
            // directory gives a plain ArgumentException.
            if (string.IsNullOrEmpty(secSourceDirectory))
            {
                throw new ArgumentNullException("secSourceDirectory");
            }

            if (string.IsNullOrEmpty(workingDirectory))
            {
                throw new ArgumentException("workingDirectory cannot be null or empty.");
            }

            if (filesToSkip == null)
            {
                throw new ArgumentNullException("filesToSkip");
            }

            // Environment variables are expanded first, then the path is made absolute, for
            // example "%TEMP%\run" becomes the full path of run under the temp folder.
            var pathToWorkingDirectory = ExpandWorkingDirectoryPath(workingDirectory);
            // The working directory must already exist; only subdirectories are created during the
            // copy.
            ValidateWorkingDirectoryPath(pathToWorkingDirectory);

            // The skip list is copied into a List because the recursive copy needs List.Contains
            // for lookups.
            RecursivelyCopyDirectory(secSourceDirectory, pathToWorkingDirectory, new List<string>(filesToSkip));
        }

        /// <summary>
        /// Cleans up the SEC source from the working directory specified.
        /// </summary>
        /// <param name="workingDirectory">The directory to remove the SEC from.</param>
        public static void CleanUpSecFromWorkingDirectory(string workingDirectory)
        {
            CleanUpSecFromWorkingDirectory(SecUtilities.GetSecSourceFolderPath(), workingDirectory);
        }

        /// <summary>
        /// Cleans up the SEC source from the working directory specified.
        /// </summary>
        /// <param name="secSourceDirectory">The directory where the SEC source code resides.</param>
        /// <param name="workingDirectory">The directory to remove the SEC from.</param>
        public static void CleanUpSecFromWorkingDirectory(string secSourceDirectory, string workingDirectory)
        {
            if (string.IsNullOrEmpty(workingDirectory))
            {
                throw new ArgumentNullException("workingDirectory");
            }

            if (string.IsNullOrEmpty(secSourceDirectory))
            {
                throw new ArgumentNullException("secSourceDirectory");
            }

            // If the custom SEC doesn't exist, skip removing it.
            if (SecUtilities.UsingCustomSecLocation && 
                !Directory.Exists(secSourceDirectory))
            {
                return;
            }

            // What gets removed is decided by the names in the source folder, not by a record of
            // what was copied.
            var pathToWorkingDirectory = ExpandWorkingDirectoryPath(workingDirectory);
            ValidateWorkingDirectoryPath(pathToWorkingDirectory);

            // Remove files from the folder
            var sourceFiles = Directory.GetFiles(secSourceDirectory);
            foreach (var sourceFile in sourceFiles)
            {
                // Only top-level files with the same name as a source file are deleted; other
                // files in the working directory remain.
                var fileToRemovePath = Path.Combine(pathToWorkingDirectory, Path.GetFileName(sourceFile));

                if (File.Exists(fileToRemovePath))
                {
                    File.Delete(fileToRemovePath);
                }
            }

            // Remove inner directories
            var innerDirectories = Directory.GetDirectories(secSourceDirectory);
            foreach (var innerDirectory in innerDirectories)
            {
                var fileToRemovePath = Path.Combine(pathToWorkingDirectory, new DirectoryInfo(innerDirectory).Name);

                if (Directory.Exists(fileToRemovePath))
                {
                    // The whole matching directory is deleted recursively, including any files the
                    // run added inside it.
                    Directory.Delete(fileToRemovePath, true);
                }
            }
        }

        /// <summary>
        /// Recursively copies the sub-directories and files of the caller's source to the target.
        /// Code from http://msdn.microsoft.com/en-us/library/bb762914.aspx
        /// Sample from http://www.codeproject.com/Tips/252666/Recursively-Copy-Directory
        /// </summary>
        /// <param name="targetDirectory">The destination directory (which will be created if needed).</param>
        public static void RecursivelyCopyDirectory(string sourceDirectory, string targetDirectory)
        {
            RecursivelyCopyDirectory(sourceDirectory, targetDirectory, new List<string>());
        }

        /// <summary>
        /// Recursively copies the sub-directories and files of the caller's source to the target,
        /// except the ones provided.
        /// Code from http://msdn.microsoft.com/en-us/library/bb762914.aspx
        /// Sample from http://www.codeproject.com/Tips/252666/Recursively-Copy-Directory
        /// </summary>
        /// <param name="targetDirectory">The destination directory (which will be created if needed).</param>
        /// <param name="filesToSkip">List of paths to files that won't be copied.</param>
        public static void RecursivelyCopyDirectory(string sourceDirectory, string targetDirectory, List<string> filesToSkip)
        {
            // Copy each file
            foreach (string file in Directory.GetFiles(sourceDirectory))
            {
                // The match is an exact string comparison against full paths in the form
                // Directory.GetFiles returns under sourceDirectory.
                if (filesToSkip.Contains(file))
                {
                    continue;
                }

                // Existing files in the target are overwritten.
                File.Copy(file, Path.Combine(targetDirectory, Path.GetFileName(file)), true);
            }

            // Recursively copy each directory
            foreach (string inner in Directory.GetDirectories(sourceDirectory))
            {
                // Hidden subdirectories and everything under them are not copied, but hidden files
                // are copied.
                if (IsDirectoryHidden(inner))
                {
                    continue;
                }

                var innerTargetDirectory = Path.Combine(targetDirectory, new DirectoryInfo(inner).Name);
                if (!Directory.Exists(innerTargetDirectory))
                {
                    Directory.CreateDirectory(innerTargetDirectory);
                }

                // The same skip list is passed down so nested skipped files such as
                // sec/plugins/foo.py are found at any depth.
                RecursivelyCopyDirectory(inner, innerTargetDirectory, filesToSkip);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Go through the list of plugins to see which ones aren't needed
        /// and therefore should be skipped.
        /// </summary>
        /// <param name="pluginList">List of plugins that are needed.</param>
        /// <returns>List of plugins to skip.</returns>
        private static IEnumerable<string> DetermineModulesToSkip(string secSourceDirectory,
                                                                  IEnumerable<string> moduleList,
                                                                  Func<string, IEnumerable<string>> getPluginModuleFunction)
        {
            // If the plugin list is null, or if the legacy setting is true, we skip the functionality
            // of shutting off the plugins that aren't needed.
            if ((moduleList != null) && (moduleList.Count() != 0) && 
                 (!SecUtilities.DisableSelectivePluginEnforcement))
            {
                // Comparison is by module name without extension, matching what the caller passed
                // as needed modules.
                return FunctionalOperations.Filter((pluginFile) => 
                                                   !moduleList.Contains(pluginFile), 
                                                   getPluginModuleFunction.Invoke(secSourceDirectory));
            }
            else
            {
                return new List<String>();
            }
        }

        /// <summary>
        /// Gets the list of py modules that reside in the provided directory path.
        /// </summary>
        private static IEnumerable<string> GetPluginModules(string secDirectory, Func<string, IEnumerable<string>> getPluginFileNamesFunction)
        {
            // Directory.GetFiles lists every file, so any non-.py file also appears as a module
            // name.
            return FunctionalOperations.Map((pluginFile) => 
                                            Path.GetFileNameWithoutExtension(pluginFile), 
                                            getPluginFileNamesFunction.Invoke(secDirectory));
        }

        /// <summary>
        /// Gets the list of files that reside in the provided directory path.
        /// </summary>
        private static IEnumerable<string> GetPluginFileNames(string secDirectory, Func<string, string> getDirectoryFunction)
        {
            // List out the directory provided.
            foreach (var pluginFile in Directory.GetFiles(getDirectoryFunction.Invoke(secDirectory)))
            {
                // This is a lazy iterator: a missing directory throws only when the result is
                // enumerated, not when the method is called.
                yield return pluginFile;
            }
        }

        /// <summary>
        /// Expands the working directory path given.
        /// </summary>
        /// <param name="workingDirectory">The path given.</param>
        /// <returns>The path expanded.</returns>
        private static string ExpandWorkingDirectoryPath(string workingDirectory)
        {
            return Path.GetFullPath(Environment.ExpandEnvironmentVariables(workingDirectory));
        }

        /// <summary>
        /// Validates that the working directory provided is in fact a directory that's readable.
        /// </summary>
        /// <param name="expandedWorkingDirectory">The path to validate.</param>
        private static void ValidateWorkingDirectoryPath(string expandedWorkingDirectory)
        {
            if (!Directory.Exists(expandedWorkingDirectory))
            {
                throw new DirectoryNotFoundException(expandedWorkingDirectory);
            }
        }

        /// <summary>
        /// Returns a boolean stating whether the directory provided is hidden
        /// or not.
        /// </summary>
        /// <param name="directory">Directory path.</param>
        /// <returns>Whether the directory is hidden or not.</returns>
        private static bool IsDirectoryHidden(string dir)
        {
            // Hidden is tested as a bit flag because a directory can carry several attributes at
            // once.
            return (new DirectoryInfo(dir).Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
        }

        private static string GetSecPluginDirectoryRelativeToDirectory(string directory)
        {
            // Example: "C:\src" gives "C:\src\sec\plugins".
            return directory + Path.DirectorySeparatorChar + SecDirectoryName + Path.DirectorySeparatorChar + PluginDirectoryName;
        }

        private static string GetSecBootstrapDirectoryRelativeToDirectory(string directory)
        {
            return directory + Path.DirectorySeparatorChar + SecDirectoryName + Path.DirectorySeparatorChar + BootstrapDirectoryName;
        }

        #endregion
    }
}
