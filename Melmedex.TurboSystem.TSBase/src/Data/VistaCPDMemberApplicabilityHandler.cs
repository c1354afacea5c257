using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Implements the VistaCPD Design Member applicability handler, that determines whether a member is hidden or not
    /// depending on other conditions.
    /// </summary>
    public class VistaCPDMemberApplicabilityHandler
    {
        /// <summary>
        /// Implements the GetApplicableMembers handler for all members within this data entity.
        /// Use this handler to determine whether or not a member is available and which other members are available based on input.
        /// </summary>
        /// <param name="typeSpec"> The tyepSpec for the member being interogated.</param>
        /// <param name="obj"> The target object being interogated.</param>
        /// <param name="data"> The context data sent for the interogation.</param>
        /// <param name="context"> The interogation context sent from the datamodel.</param>
        /// <returns> The list of applicable member names.</returns>
        public static string[] GetApplicableMembers(Core.DataSpecs.TypeSpec typeSpec, object obj, Dictionary<string, object> data, Core.Commands.IQueryContext context)
        {
            // Builds the list of member names to show for the current option values; any member
            // not returned is treated as hidden.
            List<string> members = new List<string>();

            members.Add("BMunitsOption");
            members.Add("BMExportOption");
            members.Add("Speed");
            members.Add("Rho");
            members.Add("VolFlow");
            members.Add("Head");
            members.Add("AlphaIn");
            members.Add("MerVelRatio");
            members.Add("EfficiencyOption");

            // These casts unbox the current option values from data. A missing key throws
            // KeyNotFoundException, and an entry of another type throws InvalidCastException.
            EffType EfficiencyOptn = (EffType)data["EfficiencyOption"];
            // Whichever efficiency the user option names is left out here, because it is derived
            // from the three that are shown. POWERCORRELATION shows none of the four.
            switch (EfficiencyOptn)   // The user can choose which efficiency option they want to use.
            {
                case EffType.USERHYDRAULIC:
                    members.Add("VolEffUser");
                    members.Add("MechEffUser");
                    members.Add("PumpEffUser");
                    break;
                case EffType.USERVOLUMETRIC:
                    members.Add("HydEffUser");
                    members.Add("MechEffUser");
                    members.Add("PumpEffUser");
                    break;
                case EffType.USERMECHANICAL:
                    members.Add("HydEffUser");
                    members.Add("VolEffUser");
                    members.Add("PumpEffUser");
                    break;
                case EffType.USERPUMP:
                    members.Add("HydEffUser");
                    members.Add("VolEffUser");
                    members.Add("MechEffUser");
                    break;
                case EffType.POWERCORRELATION:
                    // Do nothing
                    break;
            }

            members.Add("NumVanes");
            members.Add("ShrBeta1Opt");
            // ShrBeta1Opt is read as InletBetaType here, while the property is declared as
            // ShrLEBetaType. A value with no matching case adds neither input.
            InletBetaType InletOption = (InletBetaType)data["ShrBeta1Opt"];
            switch (InletOption)
            {
                case InletBetaType.INCIDENCE:
                    members.Add("IncShrUser");
                    break;
                case InletBetaType.BLADE:
                    members.Add("Beta1BladeShrUser");
                    break;
            }
            members.Add("Beta2Blade");

            members.Add("HubInletDraft");
            members.Add("MinDiamFactor");
            members.Add("ShaftDiamRatio");
            members.Add("ThkRatio");

            members.Add("D2Opt");
            // The USER case shows D2User, while the import only ever writes CaseyJonnson or
            // KerronyStanitz.
            TipDiamType TipOption = (TipDiamType)data["D2Opt"];
            switch (TipOption)
            {
                case TipDiamType.CaseyJonnson:
                    members.Add("HeadCoeffUser");
                    break;
                case TipDiamType.USER:
                    members.Add("D2User");
                    break;
                case TipDiamType.KerronyStanitz:
                    // Do nothing
                    break;
            }

            members.Add("HubBeta1Opt");    
            HubLEBetaType HubOption = (HubLEBetaType)data["HubBeta1Opt"];
            switch (HubOption)
            {
                // The COT and COS hub options derive the angle themselves, so they need no user
                // inputs.
                case HubLEBetaType.COT:
                case HubLEBetaType.COS:
                    // Do nothing
                    break;
                case HubLEBetaType.USER: // We need both members because Mean beta settings are used in two places.
                    members.Add("Beta1BladeHubUser");
                    members.Add("Beta1BladeUser");
                    break;
            }
            members.Add("RakeUser");

            members.Add("ThetaCR");

            members.Add("VoluteStyleOpt");
            VoluteType VoluteStyle = (VoluteType)data["VoluteStyleOpt"];
            // Only ELLIPTICAL exposes AspectRatio. CIRC shows no extra input.
            switch (VoluteStyle)
            {
                case VoluteType.CIRC:
                    // Do nothing
                    break;
                case VoluteType.ELLIPTICAL:
                    members.Add("AspectRatio");
                    break;
                case VoluteType.CIRC_RECT:
                    // Do nothing
                    break;            
            }  

            members.Add("UserDiamDiff"); // Select to modify the minimum discharge diameter
            // The discharge diameter and length overrides are shown only while their enabling
            // flags are true.
            if ((bool)data["UserDiamDiff"])
            {
                members.Add("DiamDiffUser");
            }

            members.Add("UserLengthDiff");        // Select to modify the minimum discharge length
            if ((bool)data["UserLengthDiff"])
            {
                members.Add("LengthDiffUser");
            }

            // Computed results from here on are always listed, apart from the shape-specific
            // volute dimensions below.
            members.Add("OmegaS");
            members.Add("Ns");
            members.Add("Nq");
            members.Add("Nss");
            members.Add("PowShaft");
            members.Add("HeadCoeff");
            members.Add("FlowCoeff");
            members.Add("Ks");
            members.Add("NPSHr");

            members.Add("DiffRatio");
            members.Add("DShaft");
            members.Add("DEyeHub");
            members.Add("DEye");
            members.Add("Thk");
            members.Add("D1Hub");
            members.Add("D1");
            members.Add("D1Shr");
            members.Add("Beta1BladeHub");
            members.Add("Beta1Blade");
            members.Add("Beta1BladeShr");
            members.Add("Cu1Hub");
            members.Add("Cu1");
            members.Add("Cu1Shr");
            members.Add("Cm1Hub");
            members.Add("Cm1");
            members.Add("Cm1Shr");
            members.Add("U1Hub");
            members.Add("U1");
            members.Add("U1Shr");
            members.Add("W1Hub");
            members.Add("W1");
            members.Add("W1Shr");
            members.Add("Beta1Hub");
            members.Add("Beta1");
            members.Add("Beta1Shr");
            members.Add("IncHub");
            members.Add("Inc");
            members.Add("IncShr");
            members.Add("D2");
            members.Add("B2");
            members.Add("Beta2");
            members.Add("W2");
            members.Add("Alpha2");
            members.Add("C2");
            members.Add("Cus");
            members.Add("SlipRatio");
            members.Add("U2");
            members.Add("Cu2");
            members.Add("HydEff");
            members.Add("VolEff");
            members.Add("MechEff");
            members.Add("PumpEff");
            members.Add("Theta2");
            members.Add("Rake");
            members.Add("B3");
            members.Add("R3");
            members.Add("TongueClear");
            members.Add("TongueThk");
            members.Add("VolA");
            members.Add("VolR");

            // The elliptic and rectangular dimensions depend on the Elliptic and Rectangular flags
            // in data, not on VoluteStyleOpt. Both, one or neither group may be shown.
            if ((bool)data["Elliptic"])
            {
                members.Add("RMajor");
                members.Add("RMinor");
            }

            if ((bool)data["Rectangular"])
            {
                members.Add("VolHeight");
                members.Add("VolWidth");
            }

            members.Add("AreaDiff");
            members.Add("LengthDiff");
            members.Add("ThetaDiff");
            members.Add("DiamDiff");
            members.Add("HeightDiff");
            
            return members.ToArray();
        }
    } // end of class VistaCPDMemberApplicabilityHandler

} // End of namespace
