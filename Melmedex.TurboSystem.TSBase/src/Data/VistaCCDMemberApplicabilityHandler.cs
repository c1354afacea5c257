/*
 * Builds the ordered list of member names that apply to a CCD blade design for the option values
 * currently held in the data dictionary. Most names are appended unconditionally. Each option name
 * is added first, and then the inputs that its value enables. The result depends only on the
 * dictionary contents and the ShowBetaOptions preference. A controlling option is read only on the
 * branch that needs it, so an inner option key can be absent when its parent option takes a
 * different value.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.TurboSystem.VistaCommonTools;
    using System.Collections.Generic;

    public class VistaCCDMemberApplicabilityHandler
    {
        /// <summary>
        /// Reads option values by key and casts them to their enum or bool types. A key that is
        /// needed but missing throws KeyNotFoundException, and a value boxed as a different type
        /// throws InvalidCastException. Names are appended in a fixed order, and the list is copied
        /// into a new array at the end.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> list = new List<string>();
            list.Add("BMunitsOption");
            // GeometryStyle is listed only when the ShowBetaOptions preference yields true. The
            // result is unboxed to bool, so a non-bool result throws.
            if ((bool) GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
            {
                list.Add("GeometryStyle");
            }
            list.Add("PressureRatio");
            list.Add("MassFlow");
            list.Add("Omega");
            list.Add("StagTemp");
            list.Add("StagPressure");
            list.Add("Alpha3");
            list.Add("PreswirlOption");
            // For example, PreswirlOption set to User adds VwRatioUser right after PreswirlOption.
            // Any other value adds nothing further.
            VistaCCDOptionTypes.PreswirlType preswirlOption = (VistaCCDOptionTypes.PreswirlType) data["PreswirlOption"];
            if (preswirlOption == VistaCCDOptionTypes.PreswirlType.User)
            {
                list.Add("VwRatioUser");
            }
            list.Add("IncidenceOption");
            VistaCCDOptionTypes.IncidenceType incidenceOption = (VistaCCDOptionTypes.IncidenceType) data["IncidenceOption"];
            // Only the two user incidence values add an input, one each. Any other value falls
            // through and adds nothing.
            switch (incidenceOption)
            {
                case VistaCCDOptionTypes.IncidenceType.User_Inc_Shrd:
                    list.Add("IncShrUser");
                    break;

                case VistaCCDOptionTypes.IncidenceType.User_Choke:
                    list.Add("ChokeUser");
                    break;
            }
            list.Add("EfficiencyOption");
            VistaCCDOptionTypes.EtaType efficiencyOption = (VistaCCDOptionTypes.EtaType) data["EfficiencyOption"];
            // User adds UserEfficiencyOption followed by at most one of EtaIsenUser or
            // EtaPolyUser. CCDB adds the three correlation and correction options. Any other value
            // leaves EfficiencyOption with no dependants.
            if (efficiencyOption != VistaCCDOptionTypes.EtaType.User)
            {
                if (efficiencyOption == VistaCCDOptionTypes.EtaType.CCDB)
                {
                    list.Add("CorrelationOption");
                    list.Add("ReCorrectOpt");
                    list.Add("TipCorrectOpt");
                }
            }
            else
            {
                list.Add("UserEfficiencyOption");
                // This key is read only on the User branch, so data need not hold it for other
                // efficiency options.
                VistaCCDOptionTypes.EtaUserType userEfficiencyOption = (VistaCCDOptionTypes.EtaUserType) data["UserEfficiencyOption"];
                switch (userEfficiencyOption)
                {
                    case VistaCCDOptionTypes.EtaUserType.Isen_Eff:
                        list.Add("EtaIsenUser");
                        break;

                    case VistaCCDOptionTypes.EtaUserType.Poly_Eff:
                        list.Add("EtaPolyUser");
                        break;
                }
            }
            list.Add("ImpellerEfficiencyOption");
            VistaCCDOptionTypes.EtaImpType impellerEfficiencyOption = (VistaCCDOptionTypes.EtaImpType) data["ImpellerEfficiencyOption"];
            // In effect only User adds EtaIsenImpUser. RothAlpine and any other value add nothing.
            if (impellerEfficiencyOption != VistaCCDOptionTypes.EtaImpType.RothAlpine)
            {
                if (impellerEfficiencyOption == VistaCCDOptionTypes.EtaImpType.User)
                {
                    list.Add("EtaIsenImpUser");
                }
            }
            list.Add("PIFOption");
            VistaCCDOptionTypes.PIFType pifOption = (VistaCCDOptionTypes.PIFType) data["PIFOption"];
            // Same shape as the impeller efficiency check: only User adds PIFUser, and Slip_Factor
            // or any other value adds nothing.
            if (pifOption != VistaCCDOptionTypes.PIFType.Slip_Factor)
            {
                if (pifOption == VistaCCDOptionTypes.PIFType.User)
                {
                    list.Add("PIFUser");
                }
            }
            list.Add("MerVelGrad");
            list.Add("RelVelRatio");
            // GasModelOption is always listed here, but its value is read only under the
            // Properties branch below.
            list.Add("GasModelOption");
            list.Add("MaterialPropsOption");
            GasPropsTypes.MaterialPropsType materialPropsOption = (GasPropsTypes.MaterialPropsType) data["MaterialPropsOption"];
            // Database adds only MaterialNameSelection. Properties adds viscosity, the gas
            // constant and the gas-model inputs. Any other value adds nothing, and ViscosityOption
            // and GasModelOption are then never read.
            switch (materialPropsOption)
            {
                case GasPropsTypes.MaterialPropsType.Database:
                    list.Add("MaterialNameSelection");
                    break;

                case GasPropsTypes.MaterialPropsType.Properties:
                {
                    list.Add("ViscosityOption");
                    GasPropsTypes.ViscosityType viscosityOption = (GasPropsTypes.ViscosityType) data["ViscosityOption"];
                    // Mu_User and Nu_User each add their own user value. Other viscosity types add
                    // none, while RUser is always added on this branch.
                    switch (viscosityOption)
                    {
                        case GasPropsTypes.ViscosityType.Mu_User:
                            list.Add("MuUser");
                            break;

                        case GasPropsTypes.ViscosityType.Nu_User:
                            list.Add("NuUser");
                            break;
                    }
                    list.Add("RUser");
                    GasPropsTypes.GasModelType gasModelOption = (GasPropsTypes.GasModelType) data["GasModelOption"];
                    // Constant_Cp adds GammaUser alone. Variable_Cp adds 23 names: four critical
                    // and acentric properties, Cp_Amin, Cp_Amax, Cp_A0 to Cp_A7, Cp_Bmax and Cp_B0
                    // to Cp_B7.
                    switch (gasModelOption)
                    {
                        case GasPropsTypes.GasModelType.Constant_Cp:
                            list.Add("GammaUser");
                            break;

                        case GasPropsTypes.GasModelType.Variable_Cp:
                            list.Add("CriticalPressure");
                            list.Add("CriticalTemp");
                            list.Add("CriticalVol");
                            list.Add("Acentric");
                            list.Add("Cp_Amin");
                            list.Add("Cp_Amax");
                            list.Add("Cp_A0");
                            list.Add("Cp_A1");
                            list.Add("Cp_A2");
                            list.Add("Cp_A3");
                            list.Add("Cp_A4");
                            list.Add("Cp_A5");
                            list.Add("Cp_A6");
                            list.Add("Cp_A7");
                            list.Add("Cp_Bmax");
                            list.Add("Cp_B0");
                            list.Add("Cp_B1");
                            list.Add("Cp_B2");
                            list.Add("Cp_B3");
                            list.Add("Cp_B4");
                            list.Add("Cp_B5");
                            list.Add("Cp_B6");
                            list.Add("Cp_B7");
                            break;
                    }
                    break;
                }
            }
            list.Add("D3Hub");
            list.Add("StackingOption");
            VistaCCDOptionTypes.StackingType stackingOption = (VistaCCDOptionTypes.StackingType) data["StackingOption"];
            // RadialBlade3 and RadialBlade3Hub share the same single input through stacked case
            // labels. Other stacking types add nothing.
            switch (stackingOption)
            {
                case VistaCCDOptionTypes.StackingType.RadialBlade3:
                case VistaCCDOptionTypes.StackingType.RadialBlade3Hub:
                    list.Add("BetaBlade3HubUser");
                    break;
            }
            list.Add("ThkHub");
            list.Add("ShroudDiameterOption");
            VistaCCDOptionTypes.ShroudDiameterType shroudDiameterOption = (VistaCCDOptionTypes.ShroudDiameterType) data["ShroudDiameterOption"];
            // D3_Shroud and BlockageUser_Shrd each enable a different user input. Other values add
            // none, and ThkShr follows in every case.
            switch (shroudDiameterOption)
            {
                case VistaCCDOptionTypes.ShroudDiameterType.D3_Shroud:
                    list.Add("D3ShrUser");
                    break;

                case VistaCCDOptionTypes.ShroudDiameterType.BlockageUser_Shrd:
                    list.Add("BetaBlade3ShrUser");
                    break;
            }
            list.Add("ThkShr");
            list.Add("ShrLELoc");
            list.Add("NormalToHubLE");
            // The stored value is unboxed to bool. LEInclinationUser appears only when
            // NormalToHubLE is false.
            if (!((bool) data["NormalToHubLE"]))
            {
                list.Add("LEInclinationUser");
            }
            list.Add("Diffuser");
            list.Add("Impeller");
            list.Add("ClearanceOption");
            VistaCommonTypes.ClearanceType clearanceOption = (VistaCommonTypes.ClearanceType) data["ClearanceOption"];
            // ClearRatioUser and ClearUser each enable a like-named input. Any other clearance
            // type adds nothing.
            switch (clearanceOption)
            {
                case VistaCommonTypes.ClearanceType.ClearRatioUser:
                    list.Add("ClearRatioUser");
                    break;

                case VistaCommonTypes.ClearanceType.ClearUser:
                    list.Add("ClearUser");
                    break;
            }
            list.Add("ImpellerLengthOption");
            VistaCommonTypes.ImpellerLengthType impellerLengthOption = (VistaCommonTypes.ImpellerLengthType) data["ImpellerLengthOption"];
            // Only User adds ImpellerLength. Calculated and any other value add nothing.
            if (impellerLengthOption != VistaCommonTypes.ImpellerLengthType.Calculated)
            {
                if (impellerLengthOption == VistaCommonTypes.ImpellerLengthType.User)
                {
                    list.Add("ImpellerLength");
                }
            }
            // Every name from here to the end is added whatever the options. For example, EtaIsen,
            // PIF and ClearRatio are always present, while their user-input counterparts above
            // depend on the selected options.
            list.Add("NMain");
            list.Add("NSplit");
            list.Add("BetaBlade5");
            list.Add("RakeAngle");
            list.Add("SurfaceFinish");
            list.Add("EtaIsen");
            list.Add("EtaPoly");
            list.Add("EtaIsenImp");
            list.Add("EtaPolyImp");
            list.Add("Nu");
            list.Add("PIF");
            list.Add("ClearRatio");
            list.Add("VmRatioLE");
            list.Add("VwRatioLE");
            list.Add("MrmsLE");
            list.Add("VrmsLE");
            list.Add("ThroatAreaLE");
            list.Add("H0LE");
            list.Add("SLE");
            list.Add("DLEhub");
            list.Add("VwLEhub");
            list.Add("VmLEhub");
            list.Add("MrelLEhub");
            list.Add("BetaLEhub");
            list.Add("IncLEhub");
            list.Add("BetaBladeLEhub");
            list.Add("DLErms");
            list.Add("VwLErms");
            list.Add("VmLErms");
            list.Add("MrelLErms");
            list.Add("BetaLErms");
            list.Add("IncLErms");
            list.Add("BetaBladeLErms");
            list.Add("DLEshr");
            list.Add("VwLEshr");
            list.Add("VmLEshr");
            list.Add("MrelLEshr");
            list.Add("BetaLEshr");
            list.Add("IncLEshr");
            list.Add("BetaBladeLEshr");
            list.Add("D5");
            list.Add("B5");
            list.Add("P05rms");
            list.Add("P5rms");
            list.Add("T05rms");
            list.Add("H05");
            list.Add("S5");
            list.Add("U5");
            list.Add("MachU5");
            list.Add("M5rms");
            list.Add("W5rms");
            list.Add("V5rms");
            list.Add("Alpha5rms");
            list.Add("Beta5rms");
            list.Add("RelVelRatioMod");
            list.Add("Ns");
            list.Add("SzrFlowCoeff");
            list.Add("Loading");
            list.Add("ChkRatio");
            list.Add("AnChkRatio");
            list.Add("Power");
            list.Add("Reb5");
            list.Add("Red5");
            // With beta options off and every option at a value that enables nothing, the array
            // holds only the unconditional names and the option names themselves.
            return list.ToArray();
        }
    }
}
