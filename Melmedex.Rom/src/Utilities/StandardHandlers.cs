/*
 * Registers the ROM project-import helpers with the factory, one of them under a container key,
 * and adds the snapshot and mesh downloaders only when the snapshot production feature is enabled.
 */
using Melmedex.Core.Persistence.ProjectImport;
using Melmedex.Rom.DataObjects;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.Rom.Utilities;

namespace Melmedex.Rom.Utilities
{
    internal static class StandardHandlers
    {
        public static void Register()
        {
            Factory<IProjectFilesImportHelper>.RegisterType(typeof(ProjectFilesImportHelperThatAlwaysExcludesROMFiles));
            Factory<INonStaticContainerContentImporter>.RegisterType(typeof(NonStaticContainerContentImporterThatAlwaysIgnores), "Melmedex.Rom.Addin:RegistrationContainer");

            // Enable or disable DCSSnapshotDownloader
            if (Melmedex.Utilities.Features.Current.GetFeatureState("Rom.DCSSnapshotProduction").IsEnabled)
            {
                // The two downloaders are registered together, so with the feature off neither one
                // is available.
                Factory<IDownloadFiles>.RegisterType(typeof(SnapshotFileDownloader));
                Factory<IDownloadFiles>.RegisterType(typeof(Melmedex.Rom.Utilities.MeshFileDownloader));
            }
        }
    }
}
