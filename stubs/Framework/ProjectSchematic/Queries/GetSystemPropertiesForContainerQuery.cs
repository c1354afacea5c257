// Host stand-in: the environment (physics, solver, analysis) of the systems a container belongs to; none is recorded in the stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSystemPropertiesForContainer", Exposure = ExposureLevel.Public)]
    public partial class GetSystemPropertiesForContainerQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<System.Collections.ObjectModel.ReadOnlyCollection<SystemEnvironmentInformation>> Information;
        public void Execute(IQueryContext context) { Information.Set(new List<SystemEnvironmentInformation>().AsReadOnly()); }
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<System.Collections.ObjectModel.ReadOnlyCollection<SystemEnvironmentInformation>> Information)
        {
            context.InvokeAsync(new GetSystemPropertiesForContainerQuery { Container = Container, Information = Information }).Wait();
        }

        public static System.Collections.ObjectModel.ReadOnlyCollection<SystemEnvironmentInformation> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var q = new GetSystemPropertiesForContainerQuery { Container = Container };
            context.InvokeAsync(q).Wait();
            return q.Information.Get();
        }
    }
}
