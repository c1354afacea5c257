// Host stand-in: reads a file reference entity.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement
{
    public static class FileReferenceEntityReader
    {
        /// <summary>How many containers use the file.</summary>
        public static int GetReferenceCount(DataReference file, Project project)
        {
            var f = file == null ? null : project.TryBind<FileReference>(file);
            return f == null ? 0 : f.AssociatedContainers.Count;
        }
    }
}
