// Host stand-in: the copy of a file in a design point folder (the stand-in has only the base design point: the file itself).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    [Query("GetDesignPointFile", Exposure = ExposureLevel.Public)]
    public partial class GetDesignPointFileQuery : IQuery
    {
        [Parameter] public DataReference FileReference;
        [Parameter] public string DesignPointDirectoryName;
        [Parameter(IsReturnValue = true)] public Output<DataReference> DesignPointFile;
        public void Execute(IQueryContext context) { DesignPointFile.Set(FileReference); }
        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileReference, string DesignPointDirectoryName)
        {
            var q = new GetDesignPointFileQuery { FileReference = FileReference, DesignPointDirectoryName = DesignPointDirectoryName };
            context.InvokeAsync(q).Wait();
            return q.DesignPointFile.Get();
        }
    }
}
