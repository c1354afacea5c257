// Host stand-in: the folder name of a container's system in the project folder.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetUniqueSystemDirectoryNameForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetUniqueSystemDirectoryNameForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<string> DirectoryName;
        public void Execute(IQueryContext context) { var component = GetComponentsForContainerQuery.InvokeAndWait(context, Container).FirstOrDefault(); var system = component == null ? null : GetSystemForComponentQuery.InvokeAndWait(context, component); string name = system == null ? Container.Name : system.Name; DirectoryName.Set(new string(name.Select(c => char.IsLetterOrDigit(c) ? c : '-').ToArray())); }
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var q = new GetUniqueSystemDirectoryNameForContainerQuery { Container = Container };
            context.InvokeAsync(q).Wait();
            return q.DirectoryName.Get();
        }
    }
}
