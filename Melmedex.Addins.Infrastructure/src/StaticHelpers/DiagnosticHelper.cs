using System;
using System.IO;

using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;

using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// Helper methods associated with publishing customer-facing diagnostic messages.
    /// </summary>
    public static class DiagnosticHelper
    {
        #region vars

        /// <summary>
        /// Name of the file manager category
        /// </summary>
        private const string Category = "diagnostic";

        /// <summary>
        /// Toggle that must be set for diagnostics to be published
        /// </summary>
        private const string EnvironmentToggle = "Diagnostics";

        #endregion

        #region Methods

        /// <summary>
        /// Publishes diagnostic files to the current design point.
        /// </summary>
        /// <param name="context">Write context</param>
        /// <param name="diagnosticFileProvider">Object that defines the diagnostics files to store.</param>
        public static void PublishDiagnostics(
            IFullContext context,
            IDiagnosticFileProvider diagnosticFileProvider)
        {
            // A null provider is a silent no-op and is checked before the environment toggle. Any
            // non-empty value of the Diagnostics variable enables publishing, so Diagnostics=0 or
            // Diagnostics=false still turns it on.
            if (diagnosticFileProvider == null)
            {
                // Nothing to publish
                return;
            }

            // If diagnostics should not be generated then exit
            if (!ShouldEnableDiagnostics())
            {
                return;
            }

            // Setup the category
            if (!context.Project.FileManager.GetRegisteredManagedCategories().Contains(Category))
            {
                // The category is registered at most once per project, and later publishes reuse
                // it.
                context.Project.FileManager.RegisterManagedDirectory(
                    Category,
                    "A place for developer diagnostic files");
            }

            // If the diagnostic directory exists delete it for this design point
            string diagnosticDirectoryPath = CleanManagedDirectory(
                context,
                diagnosticFileProvider.DataContainerReference,
                diagnosticFileProvider.AddinDirectoryName);

            // Now copy the files over to the new diagnostic directory
            foreach (string sourceFilePath in diagnosticFileProvider.DiagnosticFiles)
            {
                // Missing source files are skipped without notice. Files are copied flat by file
                // name and without overwrite. Two sources with the same name from different
                // folders make the second File.Copy throw IOException, and the earlier copies stay
                // in place.
                if (File.Exists(sourceFilePath))
                {
                    File.Copy(sourceFilePath, Path.Combine(diagnosticDirectoryPath, Path.GetFileName(sourceFilePath)));
                }
            }
        }

        /// <summary>
        /// Returns true if the current machine should publish diagnostics; false otherwise
        /// </summary>
        /// <returns>true if diagnostics should be enabled; false otherwise.</returns>
        public static bool ShouldEnableDiagnostics()
        {
            // By default diagnostics are disabled; if the environment variable is set we
            // will publish diagnostic files from this AddIn.
            return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnvironmentToggle));
        }

        /// <summary>
        /// Cleans the managed directory.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="addinDirectoryName">Name of the add-in directory.</param>
        /// <returns>A clean managed directory for this add-in</returns>
        private static string CleanManagedDirectory(IFullContext context, DataContainerReference containerReference, string addinDirectoryName)
        {
            // If the diagnostic directory exists delete it for this design point
            string cmdUniguekey = context.Project.GetUniqueSystemDirectoryName(containerReference);
            // The folder is keyed by the container's system directory name and the active design
            // point. Each design point keeps its own set, and a publish replaces only the set for
            // the active one.
            string dirName = FileManager.GetDesignPointDirectoryName(GetActiveDesignPointQuery.InvokeAndWait(context).Name);

            string path = context.Project.FileManager.GetManagedAddinDirectoryPath(
                                    Category,
                                    cmdUniguekey,
                                    addinDirectoryName,
                                    dirName,
                                    false);

            // Clean the directory before we create it again
            if (Directory.Exists(path))
            {
                // Whatever an earlier publish left for this design point is removed, so only the
                // latest set of files remains.
                DeleteDirectoryCommand.InvokeAndWait(
                    context,
                    path,
                    true,
                    true,
                    true,
                    true);
            }

            // Create a fresh path
            Directory.CreateDirectory(path);
            // CreateDirectory also builds any missing parent folders.
            return path;
        }

        #endregion
    }
}
