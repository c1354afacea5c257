/*
 * Runs one design calculation for the blade design object and publishes what it produces. Update
 * copies the stored inputs into locals under the container write lock. It builds aerodynamics,
 * gasProps and geometry objects from those locals, hands all three to a Compressor and calls
 * Calculate outside the lock. It then reads the results back, replaces every NaN with a fixed
 * replacement value while noting that one occurred, and writes the results to project properties
 * in SI or imperial units. Last, it sends a string table of selected inputs and results to the
 * provider object's TransferData property, marks this object up to date and signals the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Units;
using Melmedex.Core.Preference.Queries;
using Melmedex.TurboSystem.CCDCore;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Update runs every stage of a calculation in a fixed order: guard checks, input snapshot,
        /// solver run, NaN scrub, output write, data transfer and state change. The unsafe modifier
        /// is needed because the NaN scrub takes the addresses of result locals. Those locals live
        /// on the stack, so no fixed block is required. Any exception inside the guarded block
        /// reaches the caller as a UserReadableFailureException.
        /// </summary>
        public override unsafe void Update(IFullContext context)
        {
            // The test short-circuits, so GetPreferenceValueQuery is only invoked when the
            // platform string is neither "Win32" nor "Win64". Its result is cast to bool, so a
            // value that is not a boxed bool, null included, throws here, before the try and so
            // without being rewrapped. With ShowBetaOptions true, the calculation also runs on
            // other platforms.
            if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                ApplicationConfiguration.DefaultConfiguration.Platform == "Win64" ||
                (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
            {
                // Every failure inside this try is rewrapped by the catch at the end, including
                // the exception thrown for a bad splitter count.
                try
                {
                    // Splitter count rule: NSplit must be 0 or equal to NMain. For example, NMain
                    // 8 accepts NSplit 0 or 8, but NSplit 4 goes to the else branch and fails the
                    // update.
                    if (NSplit == 0 || NSplit == NMain)
                    {
                        // Declared outside the first lock scope because the provider found while
                        // reading inputs is needed again at the end, as the target of the
                        // TransferData table.
                        VistaCCDBladeDesignProvider vccdbladedesignprovider = null;
                        // Every input is copied into these locals. The solver sees only this
                        // snapshot, so property changes made after the lock is released do not
                        // affect this run.
                        float fPR, fMFlow, fSpeed, fTt0, fPt0, fVwRatio, fMerVelGrad, fRelVelRatio, fIncShr, fEtaIsen, fEtaPoly, fEtaIsenImp, fPIFUser, fChokeUser, fAlpha3, fDiffloss, fShrloss;
                        int iPreswirl, iEtaCorrel;
                        bool bEtaCorrelOpt, bReCorrOpt, bTipCorrOpt, bEtaPolyOpt, bEtaIsenImpOpt, bPIFOpt, bChokeOpt;
                        float fRGAS, fGAM, fNU, fMU, fPRC, fTRC, fDENC, fOMEGA, fTLOW, fTHIGH, fHCRIT, fSCRIT;
                        GasPropsTypes.ViscosityType iViscosityType;
                        double fCPL1, fCPL2, fCPL3, fCPL4, fCPL5, fCPL6, fCPL7, fCPL8;
                        double fCPH1, fCPH2, fCPH3, fCPH4, fCPH5, fCPH6, fCPH7, fCPH8;
                        string sMaterialName;
                        int iFluidModel, iNMain, iNSplit, iStacking, iShrOpt, iNSpan;
                        float fBeta5, fD3Hub, fBeta3Hub, fD3Shr, fBeta3Shr, fThkHub, fThkShr, fShrLELoc, fLEInclination, fClearRatio, fClearance, fRoughness, fImpLength, fRakeAngle;
                        bool bNormalToHub, bClearOpt, bImpLengthOpt;

                        // This is the first of four separate write-lock scopes, and it only reads.
                        // The lock is released before the long Calculate call, so the container is
                        // held only while values are copied.
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            // ListOperations.First picks the provider object out of this
                            // container. Nothing else here uses it until the transfer table is
                            // written.
                            vccdbladedesignprovider = ListOperations.First(Container.GetDataObjectsByType<VistaCCDBladeDesignProvider>());

                            //Aerodynamics
                            fPR = PressureRatio;
                            // Each quantity is converted to a fixed unit before narrowing to
                            // float, so the solver gets the same units whatever the user entered:
                            // kg/s for mass flow, rev/min for speed, K for temperature and Pa for
                            // pressure.
                            fMFlow = (float)MassFlow.GetConvertedValue("kg s^-1");
                            fSpeed = (float)Omega.GetConvertedValue("rev min^-1");
                            fTt0 = (float)StagTemp.GetConvertedValue("K");
                            fPt0 = (float)StagPressure.GetConvertedValue("Pa");
                            iPreswirl = Preswirl;
                            fVwRatio = VwRatioUser;
                            fMerVelGrad = MerVelGrad;
                            fRelVelRatio = RelVelRatio;
                            // Angles reach the solver in degrees, as with Alpha3, the blade angles
                            // and the rake angle below.
                            fIncShr = (float)IncShrUser.GetConvertedValue("degree");
                            // Each option flag travels with its user value: EtaCorrelOpt with
                            // EtaCorrel, EtaPolyOpt with EtaPolyUser, PIFUserOpt with PIFUser, and
                            // so on. Both members of each pair are passed whatever the flag says,
                            // so the aerodynamics object makes the choice.
                            bEtaCorrelOpt = EtaCorrelOpt;
                            iEtaCorrel = EtaCorrel;
                            bReCorrOpt = ReCorrectOpt;
                            bTipCorrOpt = TipCorrectOpt;
                            fEtaIsen = EtaIsenUser;
                            bEtaPolyOpt = EtaPolyOpt;
                            fEtaPoly = EtaPolyUser;
                            bEtaIsenImpOpt = EtaIsenImpUserOpt;
                            fEtaIsenImp = EtaIsenImpUser;
                            bPIFOpt = PIFUserOpt;
                            fPIFUser = PIFUser;
                            bChokeOpt = ChokeUserOpt;
                            fChokeUser = ChokeUser;
                            fAlpha3 = (float)Alpha3.GetConvertedValue("degree");
                            fDiffloss = Diffloss;
                            fShrloss = Shrloss;

                            //Gas Model
                            fRGAS = (float)RUser.GetConvertedValue("J kg^-1 K^-1");
                            fGAM = GammaUser;
                            iViscosityType = ViscosityOption;
                            fNU = (float)NuUser.GetConvertedValue("m^2 s^-1");
                            fMU = (float)MuUser.GetConvertedValue("Pa s");
                            fPRC = (float)CriticalPressure.GetConvertedValue("Pa");
                            fTRC = (float)CriticalTemp.GetConvertedValue("K");
                            fDENC = (float)CriticalVol.GetConvertedValue("m^3 kg^-1");
                            // Acentric, Cp_Amin and Cp_Amax are copied as plain floats, without
                            // unit conversion.
                            fOMEGA = Acentric;
                            fTLOW = Cp_Amin;
                            fTHIGH = Cp_Amax;
                            // The two coefficient banks, Cp_A0 to Cp_A7 and Cp_B0 to Cp_B7, stay
                            // double unlike most inputs. They feed the cpl and cph lists below.
                            fCPL1 = Cp_A0;
                            fCPL2 = Cp_A1;
                            fCPL3 = Cp_A2;
                            fCPL4 = Cp_A3;
                            fCPL5 = Cp_A4;
                            fCPL6 = Cp_A5;
                            fCPL7 = Cp_A6;
                            fCPL8 = Cp_A7;
                            fHCRIT = Cp_Amax;
                            fSCRIT = Cp_Bmax;
                            fCPH1 = Cp_B0;
                            fCPH2 = Cp_B1;
                            fCPH3 = Cp_B2;
                            fCPH4 = Cp_B3;
                            fCPH5 = Cp_B4;
                            fCPH6 = Cp_B5;
                            fCPH7 = Cp_B6;
                            fCPH8 = Cp_B7;
                            // The material name is the lookup key into the fluids file when
                            // MaterialPropsOption is not UserDefined. It is captured on every run,
                            // even when the user-defined branch will not use it.
                            sMaterialName = MaterialNameSelection.ToString();

                            iFluidModel = GasModel;

                            // Geometry
                            iNMain = NMain;
                            // NMain and NSplit go to the geometry here and are also sent in the
                            // transfer table later.
                            iNSplit = NSplit;
                            fBeta5 = (float)BetaBlade5.GetConvertedValue("degree");
                            fD3Hub = (float)D3Hub.GetConvertedValue("m");
                            iStacking = Stacking;
                            fBeta3Hub = (float)BetaBlade3HubUser.GetConvertedValue("degree");
                            // D3ShrOpt is passed together with D3ShrUser and BetaBlade3ShrUser,
                            // and all three are copied whatever its value.
                            iShrOpt = D3ShrOpt;
                            fD3Shr = (float)D3ShrUser.GetConvertedValue("m");
                            fBeta3Shr = (float)BetaBlade3ShrUser.GetConvertedValue("degree");
                            fThkHub = (float)ThkHub.GetConvertedValue("m");
                            fThkShr = (float)ThkShr.GetConvertedValue("m");
                            fLEInclination = (float)LEInclinationUser.GetConvertedValue("degree");
                            // ClearUserOpt travels with both ClearRatioUser and ClearUser. The
                            // clearance ratio the solver settles on is read back later from
                            // Geom.ClearRatio and written as ClearRatio.
                            bClearOpt = ClearUserOpt;
                            fClearRatio = ClearRatioUser;
                            fClearance = (float)ClearUser.GetConvertedValue("m");
                            // Roughness and ImpellerLength are copied without unit conversion,
                            // unlike the neighbouring lengths, which are converted to metres.
                            fRoughness = Roughness;
                            bImpLengthOpt = ImpellerLengthUserOpt;
                            fImpLength = ImpellerLength;
                            fRakeAngle = (float)RakeAngle.GetConvertedValue("degree");
                            // ShrLELoc is divided by 100 before use, so a stored 25 reaches the
                            // geometry as 0.25.
                            fShrLELoc = ShrLELoc / 100f;
                            bNormalToHub = NormalToHubLE;

                            iNSpan = nSpan;
                        }

                        // Built after the lock is released, from locals only. Arguments are
                        // positional and many neighbours share the float type, so a swapped pair
                        // would still compile but would feed wrong values to the solver.
                        aerodynamics Aero = new aerodynamics(fPR,
                                                             fMFlow,
                                                             fSpeed,
                                                             fTt0,
                                                             fPt0,
                                                             iPreswirl,
                                                             fVwRatio,
                                                             fMerVelGrad,
                                                             fRelVelRatio,
                                                             fIncShr,
                                                             bEtaCorrelOpt,
                                                             iEtaCorrel,
                                                             bReCorrOpt,
                                                             bTipCorrOpt,
                                                             fEtaIsen,
                                                             bEtaPolyOpt,
                                                             fEtaPoly,
                                                             bEtaIsenImpOpt,
                                                             fEtaIsenImp,
                                                             bPIFOpt,
                                                             fPIFUser,
                                                             bChokeOpt,
                                                             fChokeUser,
                                                             fAlpha3,
                                                             fDiffloss,
                                                             fShrloss);

                        // Filled in one of two ways: assembled here from the user's values, or
                        // taken whole from the fluids file.
                        List<Object> aVistaCCDGasProperties = new List<Object>();

                        if (MaterialPropsOption == GasPropsTypes.MaterialPropsType.UserDefined)
                        {
                            // i and j are the term counts for the low- and high-range polynomials.
                            // Each is 8, matching the eight coefficients and eight exponents that
                            // follow.
                            int i = 8;
                            List<double> cpl = new List<double>() { fCPL1, fCPL2, fCPL3, fCPL4, fCPL5, fCPL6, fCPL7, fCPL8 };
                            // Exponent k sits at the same index as coefficient k, so cpl[3] pairs
                            // with power 3.0. Each coefficient list, its exponent list and its
                            // count must stay the same length.
                            List<double> powlow = new List<double>() { 0.0, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0 };
                            int j = 8;
                            List<double> cph = new List<double>() { fCPH1, fCPH2, fCPH3, fCPH4, fCPH5, fCPH6, fCPH7, fCPH8 };
                            List<double> powhigh = new List<double>() { 0.0, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0 };

                            // Entries are untyped and unnamed, so each value's meaning is only its
                            // position. The order is: gas constant, gamma, viscosity type, nu, mu,
                            // the three critical values, Acentric, the two range bounds, then the
                            // low-range block (count, coefficients, exponents), then HCRIT and
                            // SCRIT, then the high-range block. Inserting or reordering an Add
                            // shifts every later slot.
                            aVistaCCDGasProperties.Add(fRGAS);
                            aVistaCCDGasProperties.Add(fGAM);
                            // The viscosity type is boxed as its enum, i and j as int, and the
                            // floats as float, so anyone reading the list meets mixed element
                            // types.
                            aVistaCCDGasProperties.Add(iViscosityType);
                            aVistaCCDGasProperties.Add(fNU);
                            aVistaCCDGasProperties.Add(fMU);
                            aVistaCCDGasProperties.Add(fPRC);
                            aVistaCCDGasProperties.Add(fTRC);
                            aVistaCCDGasProperties.Add(fDENC);
                            aVistaCCDGasProperties.Add(fOMEGA);
                            aVistaCCDGasProperties.Add(fTLOW);
                            aVistaCCDGasProperties.Add(fTHIGH);
                            aVistaCCDGasProperties.Add(i);
                            aVistaCCDGasProperties.Add(cpl);
                            aVistaCCDGasProperties.Add(powlow);
                            aVistaCCDGasProperties.Add(fHCRIT);
                            aVistaCCDGasProperties.Add(fSCRIT);
                            aVistaCCDGasProperties.Add(j);
                            aVistaCCDGasProperties.Add(cph);
                            aVistaCCDGasProperties.Add(powhigh);
                        }
                        else
                        {
                            // The fluids file is read from the module's etc folder on every
                            // Update, and the result is cast to a dictionary keyed by material
                            // name. A name missing from the file throws KeyNotFoundException, and
                            // a different return type throws InvalidCastException. The catch below
                            // rewraps both.
                            aVistaCCDGasProperties = ((Dictionary<string, List<Object>>)gasProps.ReadMaterials(Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/TurboSystem/etc"), "vistaFluids.xml")))[sMaterialName];
                        }

                        // gasProps receives the fluid model number together with the property
                        // list. The same number is sent as GasModel in the transfer table.
                        gasProps Props = new gasProps(iFluidModel, aVistaCCDGasProperties);

                        // Geometry takes the blade counts first and the span count last. As with
                        // aerodynamics, the order is positional and most arguments are floats.
                        geometry Geom = new geometry(iNMain,
                                                     iNSplit,
                                                     fBeta5,
                                                     fD3Hub,
                                                     iStacking,
                                                     fBeta3Hub,
                                                     iShrOpt,
                                                     fD3Shr,
                                                     fBeta3Shr,
                                                     fThkHub,
                                                     fThkShr,
                                                     fShrLELoc,
                                                     bNormalToHub,
                                                     fLEInclination,
                                                     bClearOpt,
                                                     fClearRatio,
                                                     fClearance,
                                                     fRoughness,
                                                     bImpLengthOpt,
                                                     fImpLength,
                                                     fRakeAngle,
                                                     iNSpan);

                        // Create CCD Compressor Object
                        Compressor CompressorAerodynamic = new Compressor(Aero,
                                                                         Props,
                                                                         Geom);

                        // Run Calculations
                        CompressorAerodynamic.Calculate();

                        // Each of the three flags set by Calculate raises its own warning, not an
                        // error. The run continues and all results are still written.
                        if (CompressorAerodynamic.LeanWarning)
                        {
                            ErrorMessage.showMessage(context, MessageType.Warning, "VistaCCD", Message.Format("Maximum iterations reached in hub beta adjustment, unable to achieve specified rake angle."));
                        }

                        if (CompressorAerodynamic.PhiWarning)
                        {
                            ErrorMessage.showMessage(context, MessageType.Warning, "VistaCCD", Message.Format("Flow coefficient exceeds 0.22, efficiency correlation may be unreliable."));
                        }

                        if (CompressorAerodynamic.NsWarning)
                        {
                            ErrorMessage.showMessage(context, MessageType.Warning, "VistaCCD", Message.Format("Specific speed exceeds 1.5, efficiency correlation may be unreliable."));
                        }


                        //list of results
                        float fEtaIsen1 = CompressorAerodynamic.Aero.EtaIsen;
                        // Results are copied out of the compressor's Aero, Props, Geom and
                        // LeadingEdge parts into locals, so they can be checked for NaN by address
                        // before anything is written. The 1 suffix keeps results apart from inputs
                        // of the same name, for example fEtaIsen for the input and fEtaIsen1 for
                        // the result.
                        float fEtaPoly1 = CompressorAerodynamic.Aero.EtaPoly;
                        float fEtaIsenImp1 = CompressorAerodynamic.Aero.EtaIsenImp;
                        float fEtaPolyImp1 = CompressorAerodynamic.Aero.EtaPolyImp;
                        // Nu, Mu and R are read back from Props after Calculate. R and GammaMean
                        // are the values later sent as RUser and GammaUser.
                        float fNu = CompressorAerodynamic.Props.Nu;
                        float fMu = CompressorAerodynamic.Props.Mu;
                        float fR = CompressorAerodynamic.Props.R;
                        float fPIF = CompressorAerodynamic.Aero.PIF;
                        float fClearRatio1 = CompressorAerodynamic.Geom.ClearRatio;
                        float fGammaMean = CompressorAerodynamic.Aero.GammaMean;
                        // Leading-edge results come from LeadingEdge in three sections, Hub, RMS
                        // and Shr, each giving the same seven quantities. The RMS section also
                        // supplies a few extra values above.
                        float fMerVelGrad1 = CompressorAerodynamic.LeadingEdge.MerVelGrad;
                        float fVwRatio1 = CompressorAerodynamic.LeadingEdge.VwRatio;
                        float fMrmsLE = CompressorAerodynamic.LeadingEdge.RMS.M;
                        float fVrmsLE = CompressorAerodynamic.LeadingEdge.RMS.V;
                        float fThroatAreaLE = CompressorAerodynamic.Geom.ThroatArea;
                        float fH0LE = CompressorAerodynamic.LeadingEdge.RMS.H0;
                        float fSLE = CompressorAerodynamic.LeadingEdge.RMS.S;

                        float fLEInclination1 = CompressorAerodynamic.Geom.LEInclination;

                        float fDLEhub = CompressorAerodynamic.LeadingEdge.Hub.D;
                        float fVwLEhub = CompressorAerodynamic.LeadingEdge.Hub.Vw;
                        float fVmLEhub = CompressorAerodynamic.LeadingEdge.Hub.Vm;
                        float fMrelLEhub = CompressorAerodynamic.LeadingEdge.Hub.Mrel;
                        float fBetaLEhub = CompressorAerodynamic.LeadingEdge.Hub.Beta;
                        // The IncLE locals, and the Inc output properties written from them, are
                        // filled from each section's Deviation value.
                        float fIncLEhub = CompressorAerodynamic.LeadingEdge.Hub.Deviation;
                        float fBetaBladeLEhub = CompressorAerodynamic.LeadingEdge.Hub.BetaBlade;

                        float fDLErms = CompressorAerodynamic.LeadingEdge.RMS.D;
                        float fVwLErms = CompressorAerodynamic.LeadingEdge.RMS.Vw;
                        float fVmLErms = CompressorAerodynamic.LeadingEdge.RMS.Vm;
                        float fMrelLErms = CompressorAerodynamic.LeadingEdge.RMS.Mrel;
                        float fBetaLErms = CompressorAerodynamic.LeadingEdge.RMS.Beta;
                        float fIncLErms = CompressorAerodynamic.LeadingEdge.RMS.Deviation;
                        float fBetaBladeLErms = CompressorAerodynamic.LeadingEdge.RMS.BetaBlade;

                        float fDLEshr = CompressorAerodynamic.LeadingEdge.Shr.D;
                        float fVwLEshr = CompressorAerodynamic.LeadingEdge.Shr.Vw;
                        float fVmLEshr = CompressorAerodynamic.LeadingEdge.Shr.Vm;
                        float fMrelLEshr = CompressorAerodynamic.LeadingEdge.Shr.Mrel;
                        float fBetaLEshr = CompressorAerodynamic.LeadingEdge.Shr.Beta;
                        float fIncLEshr = CompressorAerodynamic.LeadingEdge.Shr.Deviation;
                        float fBetaBladeLEshr = CompressorAerodynamic.LeadingEdge.Shr.BetaBlade;

                        // Exit values at station 5 come from Geom for sizes (D5, B5) and from Aero
                        // for the flow state and performance numbers.
                        float fD5 = CompressorAerodynamic.Geom.D5;
                        float fB5 = CompressorAerodynamic.Geom.B5;
                        float fP05rms = CompressorAerodynamic.Aero.P05rms;
                        float fP5rms = CompressorAerodynamic.Aero.P5rms;
                        float fT05rms = CompressorAerodynamic.Aero.T05rms;
                        float fH05 = CompressorAerodynamic.Aero.H05;
                        float fS5 = CompressorAerodynamic.Aero.S5;
                        float fU5 = CompressorAerodynamic.Aero.U5;
                        float fMachU5 = CompressorAerodynamic.Aero.MachU5;
                        float fM5rms = CompressorAerodynamic.Aero.M5rms;
                        float fW5rms = CompressorAerodynamic.Aero.W5rms;
                        float fV5rms = CompressorAerodynamic.Aero.V5rms;
                        float fAlpha5rms = CompressorAerodynamic.Aero.Alpha5rms;
                        float fBeta5rms = CompressorAerodynamic.Aero.Beta5rms;
                        float fRelVelRatioMod = CompressorAerodynamic.Aero.RelVelRatioMod;
                        float fNs = CompressorAerodynamic.Aero.Ns;
                        float fSzrFlowCoeff = CompressorAerodynamic.Aero.SzrFlowCoeff;
                        float fLoading = CompressorAerodynamic.Aero.Loading;
                        float fChkRatio = CompressorAerodynamic.Aero.ChkRatio;
                        float fAnChkRatio = CompressorAerodynamic.Aero.AnChkRatio;
                        float fPower = CompressorAerodynamic.Aero.Power;
                        float fReb5 = CompressorAerodynamic.Aero.Reb5;
                        float fRed5 = CompressorAerodynamic.Aero.Red5;

                        // Control points are split into separate X and Y lists with fixed counts:
                        // four inlet points, five main, two outlet, five B-spline and five
                        // theta/beta. Points beyond those counts in the Geom arrays are not
                        // copied.
                        List<float> HubInCtrlX = new List<float>();
                        List<float> HubInCtrlY = new List<float>();
                        List<float> ShrInCtrlX = new List<float>();
                        List<float> ShrInCtrlY = new List<float>();
                        for (int i = 0; i < 4; i++)
                        {
                            HubInCtrlX.Add(CompressorAerodynamic.Geom.HubInCtrl[i].X);
                            HubInCtrlY.Add(CompressorAerodynamic.Geom.HubInCtrl[i].Y);
                            ShrInCtrlX.Add(CompressorAerodynamic.Geom.ShrInCtrl[i].X);
                            ShrInCtrlY.Add(CompressorAerodynamic.Geom.ShrInCtrl[i].Y);
                        }

                        List<float> HubCtrlX = new List<float>();
                        List<float> HubCtrlY = new List<float>();
                        List<float> ShrCtrlX = new List<float>();
                        List<float> ShrCtrlY = new List<float>();
                        for (int i = 0; i < 5; i++)
                        {
                            HubCtrlX.Add(CompressorAerodynamic.Geom.HubCtrl[i].X);
                            HubCtrlY.Add(CompressorAerodynamic.Geom.HubCtrl[i].Y);
                            ShrCtrlX.Add(CompressorAerodynamic.Geom.ShrCtrl[i].X);
                            ShrCtrlY.Add(CompressorAerodynamic.Geom.ShrCtrl[i].Y);
                        }

                        List<float> HubOutCtrlX = new List<float>();
                        List<float> HubOutCtrlY = new List<float>();
                        List<float> ShrOutCtrlX = new List<float>();
                        List<float> ShrOutCtrlY = new List<float>();
                        for (int i = 0; i < 2; i++)
                        {
                            HubOutCtrlX.Add(CompressorAerodynamic.Geom.HubOutCtrl[i].X);
                            HubOutCtrlY.Add(CompressorAerodynamic.Geom.HubOutCtrl[i].Y);
                            ShrOutCtrlX.Add(CompressorAerodynamic.Geom.ShrOutCtrl[i].X);
                            ShrOutCtrlY.Add(CompressorAerodynamic.Geom.ShrOutCtrl[i].Y);
                        }

                        List<float> HubCtrlBsplineX = new List<float>();
                        List<float> HubCtrlBsplineY = new List<float>();
                        List<float> ShrCtrlBsplineX = new List<float>();
                        List<float> ShrCtrlBsplineY = new List<float>();
                        for (int i = 0; i < 5; i++)
                        {
                            HubCtrlBsplineX.Add(CompressorAerodynamic.Geom.HubCtrlBspline[i].X);
                            HubCtrlBsplineY.Add(CompressorAerodynamic.Geom.HubCtrlBspline[i].Y);
                            ShrCtrlBsplineX.Add(CompressorAerodynamic.Geom.ShrCtrlBspline[i].X);
                            ShrCtrlBsplineY.Add(CompressorAerodynamic.Geom.ShrCtrlBspline[i].Y);
                        }

                        List<float> HubThetaCtrlX = new List<float>();
                        List<float> HubThetaCtrlY = new List<float>();
                        List<float> ShrBetaCtrlX = new List<float>();
                        List<float> ShrBetaCtrlY = new List<float>();
                        for (int i = 0; i < 5; i++)
                        {
                            HubThetaCtrlX.Add(CompressorAerodynamic.Geom.HubThetaCtrl[i].X);
                            HubThetaCtrlY.Add(CompressorAerodynamic.Geom.HubThetaCtrl[i].Y);
                            ShrBetaCtrlX.Add(CompressorAerodynamic.Geom.ShrBetaCtrl[i].X);
                            ShrBetaCtrlY.Add(CompressorAerodynamic.Geom.ShrBetaCtrl[i].Y);
                        }

                        // Single points: the blade and splitter leading edges at hub and shroud,
                        // plus ShrThetaLE.
                        float fHubLE_X = CompressorAerodynamic.Geom.HubLE.X;
                        float fHubLE_Y = CompressorAerodynamic.Geom.HubLE.Y;
                        float fShrLE_X = CompressorAerodynamic.Geom.ShrLE.X;
                        float fShrLE_Y = CompressorAerodynamic.Geom.ShrLE.Y;
                        float fSplitterHubLE_X = CompressorAerodynamic.Geom.SplitterHubLE.X;
                        float fSplitterHubLE_Y = CompressorAerodynamic.Geom.SplitterHubLE.Y;
                        float fSplitterShrLE_X = CompressorAerodynamic.Geom.SplitterShrLE.X;
                        float fSplitterShrLE_Y = CompressorAerodynamic.Geom.SplitterShrLE.Y;
                        float fShrThetaLE = CompressorAerodynamic.Geom.ShrThetaLE;

                        // INVALID_RESULTS is only ever turned on, through |=, so one NaN anywhere
                        // keeps it true for the rest of the run. Every NaN found is overwritten
                        // with INVALID_VALUE.
                        bool INVALID_RESULTS = false;
                        float INVALID_VALUE = -999999.0f;
                        // Each array holds the addresses of result locals, so writing through
                        // *fVar replaces the local itself, and the later SetProperty calls see the
                        // replaced value. If fEtaPoly1 is NaN, it becomes INVALID_VALUE and
                        // INVALID_RESULTS becomes true; a finite value passes through unchanged.
                        // Infinities are not NaN, so they pass through as well.
                        foreach (float* fVar in new float*[]{&fEtaIsen1, &fEtaPoly1, &fEtaIsenImp1, &fEtaPolyImp1})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }
                        foreach (float* fVar in new float*[]{&fNu, &fMu, &fPIF, &fClearRatio1, &fGammaMean, &fR})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }
                        foreach (float* fVar in new float*[]{&fMerVelGrad1, &fVwRatio1,
                                                             &fMrmsLE, &fVrmsLE, &fThroatAreaLE, &fH0LE, &fSLE,
                                                             &fLEInclination1,
                                                             &fDLEhub, &fVwLEhub, &fVmLEhub, &fMrelLEhub, &fBetaLEhub, &fIncLEhub, &fBetaBladeLEhub,
                                                             &fDLErms, &fVwLErms, &fVmLErms, &fMrelLErms, &fBetaLErms, &fIncLErms, &fBetaBladeLErms,
                                                             &fDLEshr, &fVwLEshr, &fVmLEshr, &fMrelLEshr, &fBetaLEshr, &fIncLEshr, &fBetaBladeLEshr})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }
                        foreach (float* fVar in new float*[] {&fD5, &fB5, &fP05rms, &fP5rms, &fT05rms, &fH05, &fS5, &fU5, &fMachU5, &fM5rms, &fW5rms, &fV5rms, &fAlpha5rms, &fBeta5rms, &fRelVelRatioMod})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }
                        foreach (float* fVar in new float*[] {&fNs, &fSzrFlowCoeff, &fLoading, &fChkRatio, &fAnChkRatio, &fPower, &fReb5, &fRed5})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }
                        // Lists are scrubbed by index instead of by address. fVarList refers to
                        // the same list object, so a replacement lands directly in HubInCtrlX and
                        // the others.
                        foreach (List<float> fVarList in new List<float>[]{HubInCtrlX, HubInCtrlY, ShrInCtrlX, ShrInCtrlY})
                        {
                        for (int i = 0; i < fVarList.Count; i++)
                            {
                            INVALID_RESULTS |= Single.IsNaN(fVarList[i]);
                            fVarList[i] = Single.IsNaN(fVarList[i]) ? INVALID_VALUE : fVarList[i];
                            }
                        }
                        foreach (List<float> fVarList in new List<float>[]{HubCtrlX, HubCtrlY, ShrCtrlX, ShrCtrlY})
                        {
                        for (int i = 0; i < fVarList.Count; i++)
                            {
                            INVALID_RESULTS |= Single.IsNaN(fVarList[i]);
                            fVarList[i] = Single.IsNaN(fVarList[i]) ? INVALID_VALUE : fVarList[i];
                            }
                        }
                        foreach (List<float> fVarList in new List<float>[]{HubOutCtrlX, HubOutCtrlY, ShrOutCtrlX, ShrOutCtrlY})
                        {
                        for (int i = 0; i < fVarList.Count; i++)
                            {
                            INVALID_RESULTS |= Single.IsNaN(fVarList[i]);
                            fVarList[i] = Single.IsNaN(fVarList[i]) ? INVALID_VALUE : fVarList[i];
                            }
                        }
                        foreach (List<float> fVarList in new List<float>[]{HubCtrlBsplineX, HubCtrlBsplineY, ShrCtrlBsplineX, ShrCtrlBsplineY})
                        {
                        for (int i = 0; i < fVarList.Count; i++)
                            {
                            INVALID_RESULTS |= Single.IsNaN(fVarList[i]);
                            fVarList[i] = Single.IsNaN(fVarList[i]) ? INVALID_VALUE : fVarList[i];
                            }
                        }
                        foreach (List<float> fVarList in new List<float>[]{HubThetaCtrlX, HubThetaCtrlY, ShrBetaCtrlX, ShrBetaCtrlY})
                        {
                        for (int i = 0; i < fVarList.Count; i++)
                            {
                            INVALID_RESULTS |= Single.IsNaN(fVarList[i]);
                            fVarList[i] = Single.IsNaN(fVarList[i]) ? INVALID_VALUE : fVarList[i];
                            }
                        }
                        // This is the last scrub group. A result local added above must also go
                        // into one of these arrays, otherwise a NaN in it is written out
                        // unchanged.
                        foreach (float* fVar in new float*[]{&fHubLE_X, &fHubLE_Y, &fShrLE_X, &fShrLE_Y, &fSplitterHubLE_X, &fSplitterHubLE_Y, &fSplitterShrLE_X, &fSplitterShrLE_Y, &fShrThetaLE})
                        {
                        INVALID_RESULTS |= Single.IsNaN(*fVar);
                        *fVar = Single.IsNaN(*fVar) ? INVALID_VALUE : *fVar;
                        }

                        // Second lock scope, for writing results to this object. The values
                        // written are the scrubbed locals, so replacement values go through unit
                        // conversion like any other value.
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            //Set outputs
                            context.Project.SetProperty(GetDataReference(), "EtaIsen", fEtaIsen1);
                            context.Project.SetProperty(GetDataReference(), "EtaPoly", fEtaPoly1);
                            context.Project.SetProperty(GetDataReference(), "EtaIsenImp", fEtaIsenImp1);
                            context.Project.SetProperty(GetDataReference(), "EtaPolyImp", fEtaPolyImp1);
                            // SIunits picks the display units for each group. With SI, RGas stays
                            // in J/(kg K); otherwise it becomes BTU/(lb F) and the viscosities
                            // move to foot-based units.
                            if (SIunits)
                            {
                                context.Project.SetProperty(GetDataReference(), "Nu", new Quantity(fNu, "m^2 s^-1"));
                                context.Project.SetProperty(GetDataReference(), "Mu", new Quantity(fMu, "Pa s"));
                                context.Project.SetProperty(GetDataReference(), "RGas", new Quantity(fR, "J kg^-1 K^-1"));
                            }
                            else
                            {
                                context.Project.SetProperty(GetDataReference(), "Nu", new Quantity(fNu, "m^2 s^-1").ConvertUnit("ft^2 s^-1"));
                                context.Project.SetProperty(GetDataReference(), "Mu", new Quantity(fMu, "Pa s").ConvertUnit("lb ft^-1 s^-1"));
                                context.Project.SetProperty(GetDataReference(), "RGas", new Quantity(fR, "J kg^-1 K^-1").ConvertUnit("BTU lb^-1 F^-1"));
                            }
                            context.Project.SetProperty(GetDataReference(), "PIF", fPIF);
                            context.Project.SetProperty(GetDataReference(), "ClearRatio", fClearRatio1);
                            context.Project.SetProperty(GetDataReference(), "Gamma", fGammaMean);
                            if (SIunits)
                            {
                                // Even in SI, some values are rescaled for display: throat area
                                // goes to mm², enthalpy to kJ/kg and leading-edge diameters to mm.
                                // A DLEhub of 0.05 m is stored as 50 mm, or about 1.97 in without
                                // SIunits.
                                context.Project.SetProperty(GetDataReference(), "VrmsLE", new Quantity(fVrmsLE, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "ThroatAreaLE", new Quantity(fThroatAreaLE, "m^2").ConvertUnit("mm^2"));
                                context.Project.SetProperty(GetDataReference(), "H0LE", new Quantity(fH0LE, "J kg^-1").ConvertUnit("kJ kg^-1"));
                                context.Project.SetProperty(GetDataReference(), "SLE", new Quantity(fSLE, "J kg^-1 K^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLEhub", new Quantity(fDLEhub, "m").ConvertUnit("mm"));
                                context.Project.SetProperty(GetDataReference(), "VwLEhub", new Quantity(fVwLEhub, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLEhub", new Quantity(fVmLEhub, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLErms", new Quantity(fDLErms, "m").ConvertUnit("mm"));
                                context.Project.SetProperty(GetDataReference(), "VwLErms", new Quantity(fVwLErms, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLErms", new Quantity(fVmLErms, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLEshr", new Quantity(fDLEshr, "m").ConvertUnit("mm"));
                                context.Project.SetProperty(GetDataReference(), "VwLEshr", new Quantity(fVwLEshr, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLEshr", new Quantity(fVmLEshr, "m s^-1"));
                            }
                            else
                            {
                                context.Project.SetProperty(GetDataReference(), "VrmsLE", new Quantity(fVrmsLE, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "ThroatAreaLE", new Quantity(fThroatAreaLE, "m^2").ConvertUnit("in^2"));
                                context.Project.SetProperty(GetDataReference(), "H0LE", new Quantity(fH0LE, "J kg^-1").ConvertUnit("BTU lb^-1"));
                                context.Project.SetProperty(GetDataReference(), "SLE", new Quantity(fSLE, "J kg^-1 K^-1").ConvertUnit("BTU lb^-1 F^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLEhub", new Quantity(fDLEhub, "m").ConvertUnit("in"));
                                context.Project.SetProperty(GetDataReference(), "VwLEhub", new Quantity(fVwLEhub, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLEhub", new Quantity(fVmLEhub, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLErms", new Quantity(fDLErms, "m").ConvertUnit("in"));
                                context.Project.SetProperty(GetDataReference(), "VwLErms", new Quantity(fVwLErms, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLErms", new Quantity(fVmLErms, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "DLEshr", new Quantity(fDLEshr, "m").ConvertUnit("in"));
                                context.Project.SetProperty(GetDataReference(), "VwLEshr", new Quantity(fVwLEshr, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "VmLEshr", new Quantity(fVmLEshr, "m s^-1").ConvertUnit("ft s^-1"));
                            }
                            context.Project.SetProperty(GetDataReference(), "VmRatioLE", fMerVelGrad1);
                            context.Project.SetProperty(GetDataReference(), "VwRatioLE", fVwRatio1);
                            context.Project.SetProperty(GetDataReference(), "MrmsLE", fMrmsLE);
                            context.Project.SetProperty(GetDataReference(), "LEInclination", new Quantity(fLEInclination1, "degree"));
                            context.Project.SetProperty(GetDataReference(), "MrelLEhub", fMrelLEhub);
                            context.Project.SetProperty(GetDataReference(), "BetaLEhub", new Quantity(fBetaLEhub, "degree"));
                            context.Project.SetProperty(GetDataReference(), "IncLEhub", new Quantity(fIncLEhub, "degree"));
                            context.Project.SetProperty(GetDataReference(), "BetaBladeLEhub", new Quantity(fBetaBladeLEhub, "degree"));
                            context.Project.SetProperty(GetDataReference(), "MrelLErms", fMrelLErms);
                            context.Project.SetProperty(GetDataReference(), "BetaLErms", new Quantity(fBetaLErms, "degree"));
                            context.Project.SetProperty(GetDataReference(), "IncLErms", new Quantity(fIncLErms, "degree"));
                            context.Project.SetProperty(GetDataReference(), "BetaBladeLErms", new Quantity(fBetaBladeLErms, "degree"));
                            context.Project.SetProperty(GetDataReference(), "MrelLEshr", fMrelLEshr);
                            context.Project.SetProperty(GetDataReference(), "BetaLEshr", new Quantity(fBetaLEshr, "degree"));
                            context.Project.SetProperty(GetDataReference(), "IncLEshr", new Quantity(fIncLEshr, "degree"));
                            context.Project.SetProperty(GetDataReference(), "BetaBladeLEshr", new Quantity(fBetaBladeLEshr, "degree"));
                            if (SIunits)
                            {
                                // A D5 of 0.25 m becomes 250 mm with SIunits, or about 9.84 in
                                // without. Pressures go to kPa or psi, so 101325 Pa is written as
                                // 101.325 kPa or about 14.70 psi.
                                context.Project.SetProperty(GetDataReference(), "D5", new Quantity(fD5, "m").ConvertUnit("mm"));
                                context.Project.SetProperty(GetDataReference(), "B5", new Quantity(fB5, "m").ConvertUnit("mm"));
                                context.Project.SetProperty(GetDataReference(), "P05rms", new Quantity(fP05rms, "Pa").ConvertUnit("kPa"));
                                context.Project.SetProperty(GetDataReference(), "P5rms", new Quantity(fP5rms, "Pa").ConvertUnit("kPa"));
                                context.Project.SetProperty(GetDataReference(), "T05rms", new Quantity(fT05rms, "K"));
                                context.Project.SetProperty(GetDataReference(), "H05", new Quantity(fH05, "J kg^-1").ConvertUnit("kJ kg^-1"));
                                context.Project.SetProperty(GetDataReference(), "S5", new Quantity(fS5, "J kg^-1 K^-1"));
                                context.Project.SetProperty(GetDataReference(), "U5", new Quantity(fU5, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "W5rms", new Quantity(fW5rms, "m s^-1"));
                                context.Project.SetProperty(GetDataReference(), "V5rms", new Quantity(fV5rms, "m s^-1"));
                            }
                            else
                            {
                                context.Project.SetProperty(GetDataReference(), "D5", new Quantity(fD5, "m").ConvertUnit("in"));
                                context.Project.SetProperty(GetDataReference(), "B5", new Quantity(fB5, "m").ConvertUnit("in"));
                                context.Project.SetProperty(GetDataReference(), "P05rms", new Quantity(fP05rms, "Pa").ConvertUnit("psi"));
                                context.Project.SetProperty(GetDataReference(), "P5rms", new Quantity(fP5rms, "Pa").ConvertUnit("psi"));
                                // In imperial mode, temperature converts from K to F, so 300 K is
                                // written as about 80.3 F.
                                context.Project.SetProperty(GetDataReference(), "T05rms", new Quantity(fT05rms, "K").ConvertUnit("F"));
                                context.Project.SetProperty(GetDataReference(), "H05", new Quantity(fH05, "J kg^-1").ConvertUnit("BTU lb^-1"));
                                context.Project.SetProperty(GetDataReference(), "S5", new Quantity(fS5, "J kg^-1 K^-1").ConvertUnit("BTU lb^-1 F^-1"));
                                context.Project.SetProperty(GetDataReference(), "U5", new Quantity(fU5, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "W5rms", new Quantity(fW5rms, "m s^-1").ConvertUnit("ft s^-1"));
                                context.Project.SetProperty(GetDataReference(), "V5rms", new Quantity(fV5rms, "m s^-1").ConvertUnit("ft s^-1"));
                            }
                            context.Project.SetProperty(GetDataReference(), "MachU5", fMachU5);
                            context.Project.SetProperty(GetDataReference(), "M5rms", fM5rms);
                            context.Project.SetProperty(GetDataReference(), "Alpha5rms", new Quantity(fAlpha5rms, "degree"));
                            context.Project.SetProperty(GetDataReference(), "Beta5rms", new Quantity(fBeta5rms, "degree"));
                            context.Project.SetProperty(GetDataReference(), "RelVelRatioMod", fRelVelRatioMod);
                            if (SIunits)
                            {
                                // Power is computed in watts and converted for display, so 75000 W
                                // is written as 75 kW in SI mode.
                                context.Project.SetProperty(GetDataReference(), "Power", new Quantity(fPower, "W").ConvertUnit("kW"));
                            }
                            else
                            {
                                context.Project.SetProperty(GetDataReference(), "Power", new Quantity(fPower, "W").ConvertUnit("HP"));
                            }
                            context.Project.SetProperty(GetDataReference(), "Ns", fNs);
                            context.Project.SetProperty(GetDataReference(), "SzrFlowCoeff", fSzrFlowCoeff);
                            context.Project.SetProperty(GetDataReference(), "Loading", fLoading);
                            context.Project.SetProperty(GetDataReference(), "ChkRatio", fChkRatio);
                            context.Project.SetProperty(GetDataReference(), "AnChkRatio", fAnChkRatio);
                            context.Project.SetProperty(GetDataReference(), "Reb5", fReb5);
                            context.Project.SetProperty(GetDataReference(), "Red5", fRed5);
                            // Profile control lists are stored in metres whatever SIunits says.
                            // MakeListOfQuantities receives each scrubbed list together with the
                            // unit "m".
                            context.Project.SetProperty(GetDataReference(), "HubInCtrlX", MakeListOfQuantities(HubInCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubInCtrlY", MakeListOfQuantities(HubInCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrInCtrlX", MakeListOfQuantities(ShrInCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrInCtrlY", MakeListOfQuantities(ShrInCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubCtrlX", MakeListOfQuantities(HubCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubCtrlY", MakeListOfQuantities(HubCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrCtrlX", MakeListOfQuantities(ShrCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrCtrlY", MakeListOfQuantities(ShrCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubOutCtrlX", MakeListOfQuantities(HubOutCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubOutCtrlY", MakeListOfQuantities(HubOutCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrOutCtrlX", MakeListOfQuantities(ShrOutCtrlX, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrOutCtrlY", MakeListOfQuantities(ShrOutCtrlY, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubCtrlBsplineX", MakeListOfQuantities(HubCtrlBsplineX, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubCtrlBsplineY", MakeListOfQuantities(HubCtrlBsplineY, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrCtrlBsplineX", MakeListOfQuantities(ShrCtrlBsplineX, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrCtrlBsplineY", MakeListOfQuantities(ShrCtrlBsplineY, "m"));
                            // The theta and beta control lists are stored as plain float lists,
                            // with no unit attached.
                            context.Project.SetProperty(GetDataReference(), "HubThetaCtrlX", HubThetaCtrlX);
                            context.Project.SetProperty(GetDataReference(), "HubThetaCtrlY", HubThetaCtrlY);
                            context.Project.SetProperty(GetDataReference(), "ShrBetaCtrlX", ShrBetaCtrlX);
                            context.Project.SetProperty(GetDataReference(), "ShrBetaCtrlY", ShrBetaCtrlY);
                            // Leading-edge points are also stored in metres whatever SIunits says,
                            // and ShrThetaLE is stored as a bare float.
                            context.Project.SetProperty(GetDataReference(), "HubLE_X", new Quantity(fHubLE_X, "m"));
                            context.Project.SetProperty(GetDataReference(), "HubLE_Y", new Quantity(fHubLE_Y, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrLE_X", new Quantity(fShrLE_X, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrLE_Y", new Quantity(fShrLE_Y, "m"));
                            context.Project.SetProperty(GetDataReference(), "SplitterHubLE_X", new Quantity(fSplitterHubLE_X, "m"));
                            context.Project.SetProperty(GetDataReference(), "SplitterHubLE_Y", new Quantity(fSplitterHubLE_Y, "m"));
                            context.Project.SetProperty(GetDataReference(), "SplitterShrLE_X", new Quantity(fSplitterShrLE_X, "m"));
                            context.Project.SetProperty(GetDataReference(), "SplitterShrLE_Y", new Quantity(fSplitterShrLE_Y, "m"));
                            context.Project.SetProperty(GetDataReference(), "ShrThetaLE", fShrThetaLE);

                        }

                        //Transfer Data to VBD
                        Dictionary<string, List<string>> hVistaCCDData = new Dictionary<string, List<string>>(); //data to transfer
                        // The transfer table maps each name to a string list: the first entry is
                        // the value, and the optional second entry is its unit. Values are sent in
                        // the units used by the solver whatever SIunits says, and the flag itself
                        // is sent as the first entry.
                        hVistaCCDData.Add("SIunits", new List<string>() { SIunits.ToString() });
                        // G5 keeps five significant digits, so 288.15 becomes "288.15" and
                        // 2.345678 becomes "2.3457". The G6 used for pressure writes 101325 Pa as
                        // "101325", where G5 would give "1.0133E+05".
                        hVistaCCDData.Add("StagTemp", new List<string>() { string.Format("{0:G5}", fTt0), "K" });
                        hVistaCCDData.Add("StagPressure", new List<string>() { string.Format("{0:G6}", fPt0), "Pa" });
                        // The format "0.##" rounds to at most two decimals and drops trailing
                        // zeros, so 45.678 becomes "45.68" and 30.0 becomes "30".
                        hVistaCCDData.Add("Alpha3", new List<string>() { string.Format("{0:0.##}", fAlpha3), "degree" });
                        // Plain ToString and string.Format both use the current culture, so the
                        // decimal separator in these strings follows the machine's regional
                        // settings.
                        hVistaCCDData.Add("PressureRatio", new List<string>() { fPR.ToString() });
                        hVistaCCDData.Add("MassFlow", new List<string>() { fMFlow.ToString(), "kg s^-1" });
                        hVistaCCDData.Add("SpeedMax", new List<string>() { fSpeed.ToString(), "rev min^-1" });
                        // RUser and GammaUser carry the solver's R and mean gamma, not the user
                        // inputs of the same names.
                        hVistaCCDData.Add("RUser", new List<string>() { fR.ToString(), "J kg^-1 K^-1" });
                        hVistaCCDData.Add("GammaUser", new List<string>() { fGammaMean.ToString() });
                        // A result that was replaced after a NaN is sent as the replacement value,
                        // formatted like any other number.
                        hVistaCCDData.Add("EtaPoly", new List<string>() { string.Format("{0:G5}", fEtaPoly1) });
                        hVistaCCDData.Add("PIF", new List<string>() { string.Format("{0:G5}", fPIF) });
                        hVistaCCDData.Add("SzrFlowCoeff", new List<string>() { string.Format("{0:G5}", fSzrFlowCoeff) });
                        hVistaCCDData.Add("Loading", new List<string>() { string.Format("{0:G5}", fLoading) });
                        hVistaCCDData.Add("MachU5", new List<string>() { string.Format("{0:G5}", fMachU5) });
                        hVistaCCDData.Add("NMain", new List<string>() { iNMain.ToString() });
                        hVistaCCDData.Add("NSplit", new List<string>() { iNSplit.ToString() });
                        hVistaCCDData.Add("ThroatArea", new List<string>() { string.Format("{0:G6}", fThroatAreaLE), "m^2" });
                        hVistaCCDData.Add("D5", new List<string>() { string.Format("{0:G5}", fD5), "m" });
                        hVistaCCDData.Add("B5", new List<string>() { string.Format("{0:G4}", fB5), "m" });
                        hVistaCCDData.Add("BetaBlade5", new List<string>() { string.Format("{0:0.##}", fBeta5), "degree" });
                        hVistaCCDData.Add("DLEhub", new List<string>() { string.Format("{0:G4}", fDLEhub), "m" });
                        hVistaCCDData.Add("DLEshr", new List<string>() { string.Format("{0:G4}", fDLEshr), "m" });
                        hVistaCCDData.Add("BetaBladeLEhub", new List<string>() { string.Format("{0:0.##}", fBetaBladeLEhub), "degree" });
                        hVistaCCDData.Add("BetaBladeLEshr", new List<string>() { string.Format("{0:0.##}", fBetaBladeLEshr), "degree" });
                        hVistaCCDData.Add("ThkHub", new List<string>() { string.Format("{0:G3}", fThkHub), "m" });
                        hVistaCCDData.Add("ThkShr", new List<string>() { string.Format("{0:G3}", fThkShr), "m" });
                        hVistaCCDData.Add("GasModel", new List<string>() { iFluidModel.ToString() });
                        // KDiff and KType are sign flags. KDiff is "1" for a tandem-vane diffuser
                        // and KType is "1" for a full-bladed impeller; any other value of either
                        // gives "-1".
                        string K_Diff = (Diffuser == VistaCCDOptionTypes.DiffuserType.TandemVane) ? "1" : "-1";
                        hVistaCCDData.Add("KDiff", new List<string>() { K_Diff });
                        string K_Type = (Impeller == VistaCommonTypes.ImpellerType.FullBladed) ? "1" : "-1";
                        hVistaCCDData.Add("KType", new List<string>() { K_Type });

                        // Written in its own lock scope to the provider found at the start, not to
                        // this object. Dictionary.Add throws on a repeated key, so each name added
                        // above must be unique.
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            context.Project.SetProperty(vccdbladedesignprovider.GetDataReference(), "TransferData", hVistaCCDData);
                        }

                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            // The state becomes UpToDate, and the container is signalled, only
                            // after every output and the transfer table have been written. A run
                            // with replaced NaN values still ends up to date, and the warning
                            // below is shown afterwards.
                            context.Project.SetProperty(GetDataReference(), "State", Melmedex.ProjectSchematic.State.UpToDate);

                            this.Container.SignalUpdated();
                        }

                        if (INVALID_RESULTS)
                        {
                            // Shown once for the whole run, however many values were replaced.
                            ErrorMessage.showMessage(context, MessageType.Warning, "VistaCCD", Message.Format("Vista CCD. Some of the results values are invalid."));
                        }
                    }
                    else
                    {
                        // The error is shown to the user and then thrown. The throw lands in the
                        // catch below, which wraps it in another UserReadableFailureException with
                        // the same message.
                        var message = Message.Format("Invalid number of intervanes. This may either be 0 or {0}. Please check the value and try again.", NMain);
                        ErrorMessage.showMessage(context, MessageType.Error, "Vista CCD", message);
                        throw new UserReadableFailureException(message);
                    }
                }
                catch (Exception e)
                {
                    // Every exception from the try, including the material lookup failure and the
                    // splitter-count failure, leaves as a UserReadableFailureException. It carries
                    // the original message and keeps the original exception as its inner
                    // exception.
                    throw new UserReadableFailureException(e.Message.ToString(), e);
                }
            }
            else
            {
                // Thrown when the platform string is neither Win32 nor Win64 and the beta
                // preference is off.
                throw new UserReadableFailureException(Message.Format("Vista CCD is only available on Windows platforms."));
            }
        }
    }
}
