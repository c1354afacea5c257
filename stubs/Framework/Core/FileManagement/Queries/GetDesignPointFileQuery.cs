// Host stand-in: the copy of a registered file that belongs to a design point; the stand-in has design point 0 only, so it is the file itself.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    public static partial class GetDesignPointFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataReference file, string designPointDirectoryName) { return file; }
    }
}
