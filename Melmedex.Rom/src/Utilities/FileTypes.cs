/*
 * Declares the ROM file types and registers them with the host. Each FileTypeHelper holds a type
 * string and looks up the host's DataReference for it only once, caching the result. Because the
 * helpers are static fields of FileTypes, the cached references are shared by every caller for as
 * long as the class stays loaded. RegisterFileTypes must run before any GetReference lookup can
 * find its type.
 */
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;

using Melmedex.Rom.Interop.Common;

namespace Melmedex.Rom.Utilities
{
    public class FileTypeHelper
    {
        internal FileTypeHelper(string typeString)
        {
            TypeString = typeString;
            _typeReference = null;
        }

        public readonly string TypeString;

        /// <summary>
        /// Stays null until the first GetReference call fills it.
        /// </summary>
        private Melmedex.Core.DataModel.DataReference _typeReference;

        /// <summary>
        /// Only the first call runs the query, so the context passed the first time decides the
        /// cached reference, and later calls ignore their context argument.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetReference(Melmedex.Core.Commands.IQueryContext context)
        {
            if (_typeReference != null)
            {
                return _typeReference;
            }
            _typeReference = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context,TypeString);
            return _typeReference;

        }
    }

    public static class FileTypes
    {
        /// <summary>
        /// Each helper's TypeString is also the key that RegisterFileTypes uses, which lets a later
        /// GetReference find the matching template.
        /// </summary>
        public static readonly FileTypeHelper Mesh = new FileTypeHelper(@"ROMMeshType");

        public static readonly FileTypeHelper Project = new FileTypeHelper(@"ROMProjectType");

        public static readonly FileTypeHelper RomData = new FileTypeHelper(@"ROMDataType");

        public static readonly FileTypeHelper Snapshot = new FileTypeHelper(@"ROMSnapshotType");

        public static readonly FileTypeHelper SnapsotCache = new FileTypeHelper(@"ROMSnapshotCacheType");

        public static readonly FileTypeHelper Configuration = new FileTypeHelper(@"ROMConfigurationType");

        /// <summary>
        /// Registers six templates. All of them share one icon and null second and fifth arguments,
        /// and they differ only in type string, display name and the extension taken from
        /// Constants.
        /// </summary>
        internal static void RegisterFileTypes(FileTypeRepository repository)
        {
            repository.RegisterFileTypeTemplate(
                $@"{Mesh.TypeString}",
                null,
                Message.Format(@"ROM Mesh File"),
                @"ROM Viewer_16.png",
                null,
                Constants.MeshFileExtension);
            repository.RegisterFileTypeTemplate(
                $@"{Project.TypeString}",
                null,
                Message.Format("ROM Project File"),
                @"ROM Viewer_16.png",
                null,
                Constants.ProjectFileExtension);
            repository.RegisterFileTypeTemplate(
                $@"{RomData.TypeString}",
                null,
                Message.Format("ROM Data File"),
                @"ROM Viewer_16.png",
                null,
                Constants.RomFileExtension);
            repository.RegisterFileTypeTemplate(
                $@"{Snapshot.TypeString}",
                null,
                Message.Format("ROM Snapshot File"),
                @"ROM Viewer_16.png",
                null,
                Constants.SnapshotFileExtension);
            repository.RegisterFileTypeTemplate(
                $@"{SnapsotCache.TypeString}",
                null,
                Message.Format("ROM Snapshot Cache File"),
                @"ROM Viewer_16.png",
                null,
                Constants.SnapshotCacheFileExtension);
            repository.RegisterFileTypeTemplate(
                $@"{Configuration.TypeString}",
                null,
                Message.Format("ROM Configuration File"),
                @"ROM Viewer_16.png",
                null,
                Constants.ConfigurationFileExtension);
        }
    }
}
