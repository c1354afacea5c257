/*
 * Works out which setup members apply from the current values in the data dictionary.
 * GeometryTransferOption, StreamwiseCount and SpanwiseCount are always included. The blade, hub
 * and fluid-zone members are added only when the transfer option is BGD, and some of those depend
 * further on the shroud clearance and the fluid-zone flag.
 */
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

using Melmedex.Core.DataModel;
using System.Linq;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// SetupMemberApplicabilityHandler class
    /// </summary>
    public class SetupMemberApplicabilityHandler
    {
        /// <summary>
        /// The method that return the applicable members.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> applicableMembers = new List<string>();
            applicableMembers.Add("GeometryTransferOption");
            // The data dictionary must hold this key as a boxed enum value, or the indexer or the
            // cast throws.
            if((TurboGeometry.DataTransferType)data["GeometryTransferOption"] == TurboGeometry.DataTransferType.BGD)
            {
                applicableMembers.Add("CreateHub");
                applicableMembers.Add("CreateAllBlades");
                applicableMembers.Add("MergeBladeTopology");
                applicableMembers.Add("BladeLoftOption");
                applicableMembers.Add("ShroudClearance");
                // Only a positive clearance adds LayerNumber: a value of 0 leaves it out, while 2
                // adds it.
                if ((int)data["ShroudClearance"] > 0)
                    applicableMembers.Add("LayerNumber");
                applicableMembers.Add("CreateFluidZone");
                // The flag is read once and tested twice, so BladeExt stays between the two
                // fluid-zone groups in the result order.
                bool isCreateFluidZone = (bool)data["CreateFluidZone"];
                if (isCreateFluidZone)
                {
                    applicableMembers.Add("CreateNamedSelections");
                }
                applicableMembers.Add("BladeExt");
                if (isCreateFluidZone)
                {
                    applicableMembers.Add("PeriodicSurfExt");
                    applicableMembers.Add("PeriodicSurfOption");
                }
            }

            applicableMembers.Add("StreamwiseCount");
            applicableMembers.Add("SpanwiseCount");

            return applicableMembers.ToArray();
        }
    }
}
