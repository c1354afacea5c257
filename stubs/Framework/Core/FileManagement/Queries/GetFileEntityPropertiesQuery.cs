// Host stand-in: the query giving a registered file's properties by name ("LocalLocation" is its path).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetFileEntityProperties", Exposure = ExposureLevel.Public)]
    public partial class GetFileEntityPropertiesQuery : IQuery
    {
        [Parameter] public DataReference FileReference;
        [Parameter(IsReturnValue = true)] public Output<Dictionary<string, object>> Properties;

        public void Execute(IQueryContext context)
        {
            var file = context.Project.Bind<FileReference>(FileReference);
            Properties.Set(new Dictionary<string, object> { { "LocalLocation", file.Location }, { "FileName", file.FileName }, { "FileType", file.FileType } });
        }

        public static Dictionary<string, object> InvokeAndWait(IQueryContext context, DataReference FileReference)
        {
            var query = new GetFileEntityPropertiesQuery { FileReference = FileReference };
            context.InvokeAsync(query).Wait();
            return query.Properties.Get();
        }
    }
}
