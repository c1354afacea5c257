// Host stand-in: the user's language.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference.Queries
{
    [Query("GetPreferredLanguage", Exposure = ExposureLevel.Public)]
    public partial class GetPreferredLanguageQuery : IQuery
    {

        [Parameter(IsReturnValue = true)] public Output<string> Language;
        public void Execute(IQueryContext context) { Language.Set("en-us"); }
        public static string InvokeAndWait(IQueryContext context)
        {
            var q = new GetPreferredLanguageQuery {  };
            context.InvokeAsync(q).Wait();
            return q.Language.Get();
        }
    }
}
