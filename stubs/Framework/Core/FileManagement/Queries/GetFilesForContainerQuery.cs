// Host stand-in: the registered files associated with a container.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetFilesForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetFilesForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<DataReferenceSet> Files;
        public void Execute(IQueryContext context) { var files = context.Project.GetDataReferencesByType(context.Project.GetStaticContainer(FileManager.FilesContainer), "FileReference").Where(r => context.Project.Bind<FileReference>(r).AssociatedContainers.Contains(Container)); Files.Set(new DataReferenceSet(files)); }
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var q = new GetFilesForContainerQuery { Container = Container };
            context.InvokeAsync(q).Wait();
            return q.Files.Get();
        }
    }
}
