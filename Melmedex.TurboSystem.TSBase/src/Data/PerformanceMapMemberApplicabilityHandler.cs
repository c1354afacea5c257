/*
 * Supplies the applicable-member list for PerformanceMap specs. It reads the "ShowBetaOptions"
 * preference as a bool and returns an empty array.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public class PerformanceMapMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, Object obj, Dictionary<string, object> data, IQueryContext context)
        {
            bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            List<String> myResult = new List<string>();

            return myResult.ToArray();
        }
    }
}
