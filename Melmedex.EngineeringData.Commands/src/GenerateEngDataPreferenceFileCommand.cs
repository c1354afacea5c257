using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This command generates EngData preference file.
    /// </summary>
    /// <remarks>
    /// One can run Workbench with command line
    ///     -B -E "Parameters.GenerateEngDataPreferenceFile()"
    /// to generate the file in the temp directory.
    /// </remarks>
    [SessionCommand(CommandName = "GenerateEngDataPreferenceFile", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GenerateEngDataPreferenceFileCommand : ICommand
    {
        /// <summary>
        /// The full path of the directory where the generated registry file will be written.
        /// If not specified, system temp directory will be used.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ExportDirectory;

        #region ICommand Members

        public void Execute(IFullContext context)
        {
            // Work on a local copy so the optional ExportDirectory field is left unchanged when
            // the default is used.
            var exportDir = ExportDirectory;
            if (string.IsNullOrEmpty(exportDir))
            {
                exportDir = GetDefaultExportDir();
            }
            // This second check is reached only if the temp path lookup itself returns null or
            // empty.
            if (string.IsNullOrEmpty(exportDir))
            {
                throw new ArgumentNullException("ExportDirectory");
            }

            // Disposing the creator ends its use once the definitions are exported, even when
            // Export throws.
            using (var creator = new PreferenceSystemCreator("EngDataPreferences"))
            {
                // Definitions must be added before Export runs, or the file would hold none of
                // them.
                PreferenceDefinition.Define(creator);
                creator.Export(exportDir);
            }
            // Prints to the console so a batch run from the command line reports where the file
            // went.
            Console.WriteLine("Generated file in " + exportDir);
        }
        #endregion ICommand Members

        private static string GetDefaultExportDir()
        {
            return Path.GetTempPath();
        }
    }
}
