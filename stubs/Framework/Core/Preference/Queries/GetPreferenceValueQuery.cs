// Host stand-in: the value of a user preference.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference.Queries
{
    [Query("GetPreferenceValue", Exposure = ExposureLevel.Public)]
    public partial class GetPreferenceValueQuery : IQuery
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<object> Value;
        public void Execute(IQueryContext context) { object v; Value.Set(PreferenceValues.Values.TryGetValue(Name, out v) ? v : false); }
        public static object InvokeAndWait(IQueryContext context, string Name)
        {
            var q = new GetPreferenceValueQuery { Name = Name };
            context.InvokeAsync(q).Wait();
            return q.Value.Get();
        }
    }
}
