/*
 * Builds a preference definition for the TurboSystem area and writes it to the system temp
 * directory when the private CreateTSPreferences command runs. Execute creates a
 * TSPreferenceSystem and calls ExportPreferenceSystem, which opens a creator named by
 * PreferenceSystemName, fills it through DefinePreferenceSystem, exports it and then disposes it.
 * The definition holds one branch category with two leaf categories, one carrying a boolean
 * preference and one a two-choice option.
 */
using Melmedex.Core.Locale;
using static Melmedex.TurboSystem.TSBase.Data.TurboGeometry;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference;
using System.IO;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Command to create CFX Preference system
    /// </summary>
    [Command("CreateTSPreferences", Exposure = ExposureLevel.Private, Namespace = "Turbo")]
    public class CreateTSPreferences : ICommand
    {
        public void Execute(IFullContext context)
        {
            // A fresh instance is created on each run, so no state carries over between
            // executions.
            var preferenceSystem = new TSPreferenceSystem();
            preferenceSystem.ExportPreferenceSystem(context);
        }
    }

    internal class TSPreferenceSystem
    {
        /// <summary>
        /// Name of the preference system
        /// </summary>
		public static readonly string PreferenceSystemName = "TurboSystemPreferences";

        /// <summary>
        /// Constructor
        /// </summary>
        public TSPreferenceSystem() { }

        /// <summary>
        /// Define Preference system for CFX
        /// </summary>
        private void DefinePreferenceSystem(PreferenceSystemCreator def)
        {
            // No parent category is passed here; the two leaf categories below are added under
            // this one.
            var category = def.AddCategory(null, "TurboSystem", Message.Format("TurboSystem"));
            category.IsBranch = true;

            var preferenceCategory = def.AddCategory(category, "TurboGrid", Message.Format("Turbo Mesh"));
            preferenceCategory.IsBranch = false;

            var defaultBlockSpec = new BooleanSpec();
            defaultBlockSpec.Default = true;
            def.AddPreference(preferenceCategory, "TurboGridOpeningBlocks", Message.Format("Include inlet/outlet domains in Turbo Mesh cells by default"), defaultBlockSpec);

            var BladeGenCategory = def.AddCategory(category, "BladeGen", Message.Format("Blade Design"));
            BladeGenCategory.IsBranch = false;

            var BladeGenOptionSpec = new OptionSpec();
            // Labels and option values pair by index, so "Import BGD" maps to BGD and "Load NDF"
            // maps to NDF.
            BladeGenOptionSpec.OptionLabels = new string[]{Message.Format("Import BGD"), Message.Format("Load NDF")};
            BladeGenOptionSpec.Options = new string[]{DataTransferType.BGD.ToString(), DataTransferType.NDF.ToString()};
            // The default reuses the same ToString value as the first option, so BGD is
            // preselected.
            BladeGenOptionSpec.Default = DataTransferType.BGD.ToString();
            def.AddPreference(BladeGenCategory, "BladeGenDataTransferTypeOption", Message.Format("Data transfer type"), BladeGenOptionSpec);
        }

        /// <summary>
        /// Export preference system to file
        /// </summary>
        public void ExportPreferenceSystem(IFullContext context)
        {
            // The using block disposes the creator after export, and also if
            // DefinePreferenceSystem or Export throws.
            using (var def = new PreferenceSystemCreator(PreferenceSystemName))
            {
                DefinePreferenceSystem(def);

                // The output location depends on the current user's temp path, so it varies by
                // machine and account.
                string tempDirectory = Path.GetTempPath();
                def.Export(tempDirectory);
            }
        }
    }
}
