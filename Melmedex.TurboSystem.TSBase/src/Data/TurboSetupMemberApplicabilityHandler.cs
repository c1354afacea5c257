using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;
using System.Collections.Generic;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Handle member applicability for the TurboSetup data entity.
    /// </summary>
    public class TurboSetupMemberApplicabilityHandler
    {
        /// <summary>
        /// Called by framework to get all exposed members that are applicable to this instance of the data object.
        /// </summary>
        /// <param name="typeSpec">TypeSpec for the data entity</param>
        /// <param name="obj">Instance of data object for which data is requested.</param>
        /// <param name="data">Additional custom data that can be used for decision making.</param>
        /// <param name="context">Query context.</param>
        /// <returns></returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The preference must hold a bool or the cast throws; its value is discarded.
            _ = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");

            // No members are added, so the framework always receives an empty array for every
            // instance.
            var exposed = new List<string>();
            return exposed.ToArray();
        }
    }
}
