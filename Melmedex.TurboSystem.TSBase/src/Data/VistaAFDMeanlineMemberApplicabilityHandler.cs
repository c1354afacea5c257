/*
 * Builds the ordered list of member names that apply to a meanline object. Input, geometry and
 * result members are always listed, while inlet-vane (IGV) and outlet-vane (OGV) members are added
 * only when the matching boolean flags in data are true. Callers see the names in the order they
 * are added here.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.CFX.Foundation.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public class VistaAFDMeanlineMemberApplicabilityHandler
    {
        /// <summary>
        /// Only data is read: it must hold "IGV" and "OGV" as boxed bools, or a missing key throws
        /// KeyNotFoundException and a non-bool value throws InvalidCastException; typeSpec, obj and
        /// context are ignored.
        /// </summary>
        public static string[] GetApplicableMembers(
    Melmedex.Core.DataSpecs.TypeSpec typeSpec,
    object obj,
    System.Collections.Generic.Dictionary<string, object> data,
    Melmedex.Core.Commands.IQueryContext context)
        {
            List<string> members = new List<string>();
            members.Add("IGV");
            members.Add("OGV");
            members.Add("Omega");
            members.Add("MassFlow");
            members.Add("StagPressure");
            members.Add("StagTemp");
            members.Add("HeadRise");
            members.Add("EtaInput");

            // Example: with IGV true and OGV false, Alpha1 and the three IGV blade members are
            // added, while Alpha3, the OGV blade members and the four OGV mean/hub results are
            // left out.
            if ((bool)data["IGV"])
                members.Add("Alpha1");
            if ((bool)data["OGV"])
                members.Add("Alpha3");

            members.Add("MixLoss");
            members.Add("HubVelFactor");
            members.Add("HubLoadParam");
            members.Add("Diameter");
            members.Add("HtrIn");
            members.Add("HtrOut");

            if ((bool)data["IGV"])
            {
                members.Add("RatioIGV");
                members.Add("VanesIGV");
                members.Add("TrimIGV");
            }
            // Rotor blade members stay in every case, between the optional IGV and OGV groups.
            members.Add("RatioRotor");
            members.Add("VanesRotor");
            members.Add("TrimRotor");
            if ((bool)data["OGV"])
            {
                members.Add("RatioOGV");
                members.Add("VanesOGV");
                members.Add("TrimOGV");
            }

            members.Add("Power");
            members.Add("Torque");
            members.Add("Pdyn");
            members.Add("PdynPipe");
            members.Add("Eta");
            members.Add("EtaTT");
            members.Add("EtaTS");
            members.Add("EtaTSPipe");
            members.Add("PhiMean");
            members.Add("LoadMean");
            members.Add("DeHallerRotMean");
            members.Add("AlphaRotMean");
            members.Add("PhiHub");
            members.Add("LoadHub");
            members.Add("DeHallerRotHub");
            members.Add("AlphaRotHub");
            if ((bool)data["OGV"])
            {
                members.Add("DeHallerOGVMean");
                members.Add("AlphaOGVMean");
                members.Add("DeHallerOGVHub");
                members.Add("AlphaOGVHub");
            }
            // An empty result is impossible, since the unconditional members are always added.
            return members.ToArray();
        }
    }
}
