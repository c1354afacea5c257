/*
 * Runs a meanline design of a pump made of an impeller followed by a volute, then writes the
 * results back into the project as properties of this data object. Stored inputs are converted
 * into fixed units and passed to the impeller's aero and geometry models. The impeller's D2, B2,
 * Thk, Theta2 and Cu2 then feed the volute, so the impeller must come before the volute in the
 * component list. Every result is read by reflection, scaled, and scanned for NaN, and any NaN is
 * replaced by a sentinel. The values are written under a container write lock, the state is then
 * marked Updated, and a warning follows if any NaN was found.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataTypes;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.TurboSystem.VistaCommonTools;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// VistaCPD data
    /// </summary>
    public partial class VistaCPDBladeDesign : VistaToolsDataObject,
        IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Update design
        /// </summary>
        public override unsafe void Update(Melmedex.Core.Commands.IFullContext context)
        {
            // The design runs when the configured platform string is exactly Win32 or Win64.
            // Because || short-circuits, the ShowBetaOptions preference is queried only on other
            // platforms. Its result is unboxed with a bool cast, so a null or non-bool result
            // throws. If none of the three conditions holds, control goes to the else branch at
            // the end, which throws a user-readable failure before anything is computed or
            // written.
            if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                ApplicationConfiguration.DefaultConfiguration.Platform == "Win64" ||
                (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
            {
                // The pump starts with a default-built impeller and volute. These only fix the
                // kind and order of stages that the loop below visits, and the loop replaces each
                // one with a component built from the real inputs. The order matters: the volute
                // case reads D2, B2, Thk, Theta2 and Cu2 left by the impeller case. If the volute
                // came first, those would still be 0 and would pass its NaN checks.
                CPDCore.pump mt = new CPDCore.pump(
                  new List<CPDCore.component>
                  {
                        new CPDCore.impeller(new CPDCore.impellerAero(), new CPDCore.impellerGeom()),
                        new CPDCore.volute(new CPDCore.voluteAero(), new CPDCore.voluteGeom())
                  });

                // Initialise Inputs
                float initSpeed = (float)_speed.GetConvertedValue("rev min^-1");
                // Each stored quantity is converted into one fixed unit before the float cast, so
                // the models see the same units whatever the project's unit system. Speed is in
                // rev min^-1, density in kg m^-3, volume flow in m^3 hr^-1, head in m and angles
                // in degrees. For example, a head stored as 100 ft reaches the model as 30.48 m.
                float initRho = (float)_rho.GetConvertedValue("kg m^-3");
                float initVolFlow = (float)_volflow.GetConvertedValue("m^3 hr^-1");
                float initHead = (float)_head.GetConvertedValue("m");
                float initAlphaIn = (float)_alphaIn.GetConvertedValue("degree");
                // These fields are not unit-converted. They reach the models exactly as stored,
                // after the cast to the local type.
                float initMeridVelRatio = (float)_merVelRatio;
                bool initEffCorrel = (bool)_effCorrel;
                float initHydEffUser = (float)_hydEffUser;
                float initVolEffUser = (float)_volEffUser;
                float initMechEffUser = (float)_mechEffUser;
                float initPumpEffUser = (float)_pumpEffUser;
                // _d2Opt is passed unchanged together with both _headCoeffUser and _d2User. Both
                // user values are read and converted whichever option is set, so each must hold a
                // convertible value even when it is not the active choice.
                VistaCPDOptionTypes.TipDiamType initD2Opt = _d2Opt;
                float initHeadCoeffUser = (float)_headCoeffUser;
                // The user D2 enters the geometry model in mm. The user angles and incidences that
                // follow enter in degrees.
                float initD2User = (float)_d2User.GetConvertedValue("mm");
                // The vane count is only cast to int and is not range-checked here.
                int initNumVanes = (int)_numVanes;
                float initMinDiamFactor = (float)_minDiamFactor;
                float initShaftDiamRatio = (float)_shaftDiamRatio;
                float initThkRatio = (float)_thkRatio;
                // As with _d2Opt, both the shroud angle value and the shroud incidence value are
                // read whatever this option selects.
                VistaCPDOptionTypes.ShrLEBetaType initShrBeta1Opt = _shrBeta1Opt;
                float initBeta1BladeShrUser = (float)_beta1BladeShrUser.GetConvertedValue("degree");
                float initIncShrUser = (float)_incShrUser.GetConvertedValue("degree");
                float initBeta2Blade = (float)_beta2Blade.GetConvertedValue("degree");
                float initTheta1MerShr = (float)_theta1MerShr.GetConvertedValue("degree");
                float initHubInletDraft = (float)_hubInletDraft.GetConvertedValue("degree");
                VistaCPDOptionTypes.HubLEBetaType initHubBeta1Opt = _hubBeta1Opt;
                float initBeta1BladeHubUser = (float)_beta1BladeHubUser.GetConvertedValue("degree");
                float initBeta1BladeUser = (float)_beta1BladeUser.GetConvertedValue("degree");
                float initRakeUser = (float)_rakeUser.GetConvertedValue("degree");
                float initThetaCR = (float)_thetaCR.GetConvertedValue("degree");
                // initNSec sets the number of volute sections. It sizes the placeholder lists
                // below and bounds every per-section scaling loop in the volute case.
                int initNSec = (int)_nSec;
                bool initElliptic = (bool)_elliptic;
                bool initRectangular = (bool)_rectangular;
                float initAspectRatio = (float)_aspectRatio;
                bool initUserDiamDiff = (bool)_userDiamDiff;
                // The diameter and length values are converted to mm whether or not their paired
                // flags are set, and each flag travels with its value into the volute geometry.
                float initDiamDiffUser = (float)_diamDiffUser.GetConvertedValue("mm");
                bool initUserLengthDiff = (bool)_userLengthDiff;
                float initLengthDiffUser = (float)_lengthDiffUser.GetConvertedValue("mm");


                // Result locals start at 0 so they hold a defined value if a component case never
                // runs, because the NaN scan and the writes read all of them either way. Since
                // they start at 0 rather than NaN, a stage that did not run leaves zeros that are
                // written without raising the warning.
                float DShaft = 0;
                float DEyeHub = 0;
                float DEye = 0;
                float Thk = 0;
                float D1Hub = 0;
                float D1 = 0;
                float D1Shr = 0;
                float Beta1BladeHub = 0;
                float Beta1Blade = 0;
                float Beta1BladeShr = 0;
                float Cu1Hub = 0;
                float Cu1 = 0;
                float Cu1Shr = 0;
                float Cm1Hub = 0;
                float Cm1 = 0;
                float Cm1Shr = 0;
                float U1Hub = 0;
                float U1 = 0;
                float U1Shr = 0;
                float W1Hub = 0;
                float W1 = 0;
                float W1Shr = 0;
                float Beta1Hub = 0;
                float Beta1 = 0;
                float Beta1Shr = 0;
                float IncHub = 0;
                float Inc = 0;
                float IncShr = 0;
                float D2 = 0;
                float B2 = 0;
                // Each control-point array starts as four zero points because the write section
                // indexes elements 0 to 3 directly. The impeller case replaces these arrays with
                // the ones read from its geometry, which must also hold at least four points or
                // the writes throw.
                PointF[] HubCtrl = new PointF[] { new PointF(0, 0), new PointF(0, 0), new PointF(0, 0), new PointF(0, 0) };
                PointF[] ShrCtrl = new PointF[] { new PointF(0, 0), new PointF(0, 0), new PointF(0, 0), new PointF(0, 0) };
                PointF[] HubBetaCtrl = new PointF[] { new PointF(0, 0), new PointF(0, 0), new PointF(0, 0), new PointF(0, 0) };
                PointF[] ShrBetaCtrl = new PointF[] { new PointF(0, 0), new PointF(0, 0), new PointF(0, 0), new PointF(0, 0) };
                // Leading-edge points are PointF structs, so they are held by value in these
                // locals.
                PointF HubLE = new PointF(0, 0);
                PointF ShrLE = new PointF(0, 0);
                float Theta2 = 0;
                float HubThetaLE = 0;
                float ShrThetaLE = 0;
                float Rake = 0;
                float Beta2 = 0;
                float W2 = 0;
                float C2 = 0;
                float Alpha2 = 0;
                float Cus = 0;
                float U2 = 0;
                float Cu2 = 0;
                // SlipRatio is not read from any model; the impeller case derives it from Cus and
                // U2.
                float SlipRatio = 0;
                float Omega_s = 0;
                float Ns = 0;
                float Nq = 0;
                float Nss = 0;
                float PowShaft = 0;
                float HeadCoeff = 0;
                float FlowCoeff = 0;
                float Ks = 0;
                float NPSHr = 0;
                float DiffRatio = 0;
                float HydEff = 0;
                float VolEff = 0;
                float MechEff = 0;
                float PumpEff = 0;

                // Volute results also default to 0. They are written even if the volute case does
                // not run.
                float ShrThk = 0;
                float AxClear = 0;
                float B3 = 0;
                float TongueThk = 0;
                float TongueClear = 0;
                float R3 = 0;
                float DiamDiff = 0;
                float LengthDiff = 0;
                float HeightDiff = 0;
                float ThetaDiff = 0;
                float AreaDiff = 0;
                // Per-section results for the volute, one entry per section once the volute case
                // has run.
                List<float> R = new List<float>();
                List<float> Router = new List<float>();
                List<float> A = new List<float>();
                List<float> Rminor = new List<float>();
                List<float> Rmajor = new List<float>();
                List<float> Height = new List<float>();
                List<float> Width = new List<float>();
                // Each list gets initNSec zeros so that, if the volute case never runs, the NaN
                // scan and MakeListOfQuantities still see one entry per section. With initNSec =
                // 8, each list starts as eight zeros. A zero or negative initNSec leaves every
                // list empty.
                for (int k = 0; k < initNSec; k++)
                {
                    R.Add(0);
                    Router.Add(0);
                    A.Add(0);
                    Rminor.Add(0);
                    Rmajor.Add(0);
                    Height.Add(0);
                    Width.Add(0);
                }

                // Execute PERFORM to get values
                for (int i = 0; i < mt.Components.Count; i++)
                {
                    // Dispatch uses the simple name of the component's runtime class, so the case
                    // strings must match the class names exactly. A component whose name matches
                    // no case is left as it is and contributes no results. The loop indexes
                    // Components rather than using foreach because each case replaces its element
                    // in place.
                    switch (mt.Components[i].GetType().Name)
                    {
                        case "impeller":
                            // The constructor arguments are positional and most are floats, so
                            // swapping two of them still compiles but feeds the wrong value to the
                            // model. The volume flow is passed in m^3 hr^-1 and the angle in
                            // degrees, as converted above.
                            CPDCore.impellerAero iAero = new CPDCore.impellerAero(initSpeed,
                                                  initRho,
                                                  initVolFlow,
                                                  initHead,
                                                  initAlphaIn,
                                                  initMeridVelRatio,
                                                  initEffCorrel,
                                                  initHydEffUser,
                                                  initVolEffUser,
                                                  initMechEffUser,
                                                  initPumpEffUser);

                            // The shroud incidence is passed before the shroud blade angle, which
                            // is the reverse of the order in which the locals were declared. Keep
                            // the argument order when editing, because both are floats.
                            CPDCore.impellerGeom iGeom = new CPDCore.impellerGeom(initD2Opt,
                                                  initHeadCoeffUser,
                                                  initD2User,
                                                  initNumVanes,
                                                  initMinDiamFactor,
                                                  initShaftDiamRatio,
                                                  initThkRatio,
                                                  initShrBeta1Opt,
                                                  initIncShrUser,
                                                  initBeta1BladeShrUser,
                                                  initBeta2Blade,
                                                  initTheta1MerShr,
                                                  initHubInletDraft,
                                                  initHubBeta1Opt,
                                                  initBeta1BladeHubUser,
                                                  initBeta1BladeUser,
                                                  initRakeUser);

                            // The default impeller is replaced by one built from the real inputs.
                            // Meanline must run on it before any Geom or Aero property is read,
                            // since the reads below take the values it leaves.
                            mt.Components[i] = new CPDCore.impeller(iAero, iGeom);

                            mt.Components[i].Meanline();

                            // Retrieve the PERFORM results for impeller
                            object tmpG = mt.Components[i].Geom;
                            // Geom is held as object, so each result is read by property name
                            // through reflection. A renamed or misspelt property makes GetProperty
                            // return null, and GetValue then throws. The (float) cast unboxes, so
                            // the property must be exactly float; a double would throw
                            // InvalidCastException. Lengths are multiplied by 1000 to match the mm
                            // unit used when they are written, so a D2 of 0.25 becomes 250.
                            DShaft = (float)tmpG.GetType().GetProperty("DShaft").GetValue(tmpG, null) * 1000;
                            DEyeHub = (float)tmpG.GetType().GetProperty("DEyeHub").GetValue(tmpG, null) * 1000;
                            DEye = (float)tmpG.GetType().GetProperty("DEye").GetValue(tmpG, null) * 1000;
                            Thk = (float)tmpG.GetType().GetProperty("Thk").GetValue(tmpG, null) * 1000;
                            D1Hub = (float)tmpG.GetType().GetProperty("D1Hub").GetValue(tmpG, null) * 1000;
                            D1 = (float)tmpG.GetType().GetProperty("D1").GetValue(tmpG, null) * 1000;
                            D1Shr = (float)tmpG.GetType().GetProperty("D1Shr").GetValue(tmpG, null) * 1000;
                            // Blade angles are not scaled. They are written later as degrees in
                            // both unit systems.
                            Beta1BladeHub = (float)tmpG.GetType().GetProperty("Beta1BladeHub").GetValue(tmpG, null);
                            Beta1Blade = (float)tmpG.GetType().GetProperty("Beta1Blade").GetValue(tmpG, null);
                            Beta1BladeShr = (float)tmpG.GetType().GetProperty("Beta1BladeShr").GetValue(tmpG, null);
                            D2 = (float)tmpG.GetType().GetProperty("D2").GetValue(tmpG, null) * 1000;
                            B2 = (float)tmpG.GetType().GetProperty("B2").GetValue(tmpG, null) * 1000;
                            // The control-point arrays replace the zero-filled placeholders. They
                            // are not scaled here, because the write section tags them as m and
                            // converts them there.
                            HubCtrl = (PointF[])tmpG.GetType().GetProperty("HubCtrl").GetValue(tmpG, null);
                            ShrCtrl = (PointF[])tmpG.GetType().GetProperty("ShrCtrl").GetValue(tmpG, null);
                            HubBetaCtrl = (PointF[])tmpG.GetType().GetProperty("HubBetaCtrl").GetValue(tmpG, null);
                            ShrBetaCtrl = (PointF[])tmpG.GetType().GetProperty("ShrBetaCtrl").GetValue(tmpG, null);
                            // Unboxing a PointF yields a copy, so the later NaN replacement on
                            // HubLE and ShrLE changes only these locals.
                            HubLE = (PointF)tmpG.GetType().GetProperty("HubLE").GetValue(tmpG, null);
                            ShrLE = (PointF)tmpG.GetType().GetProperty("ShrLE").GetValue(tmpG, null);
                            // Theta2 is kept unscaled. It is both written in degrees and passed to
                            // the volute geometry below.
                            Theta2 = (float)tmpG.GetType().GetProperty("Theta2").GetValue(tmpG, null);
                            HubThetaLE = (float)tmpG.GetType().GetProperty("HubThetaLE").GetValue(tmpG, null);
                            ShrThetaLE = (float)tmpG.GetType().GetProperty("ShrThetaLE").GetValue(tmpG, null);
                            Rake = (float)tmpG.GetType().GetProperty("Rake").GetValue(tmpG, null);

                            // Retrieve the PERFORM results for impeller
                            object tmpA = mt.Components[i].Aero;
                            // Aero results are taken as the model returns them, with no scaling.
                            // Velocities are later tagged m s^-1, and angles are tagged degrees.
                            Cu1Hub = (float)tmpA.GetType().GetProperty("Cu1Hub").GetValue(tmpA, null);
                            Cu1 = (float)tmpA.GetType().GetProperty("Cu1").GetValue(tmpA, null);
                            Cu1Shr = (float)tmpA.GetType().GetProperty("Cu1Shr").GetValue(tmpA, null);
                            Cm1Hub = (float)tmpA.GetType().GetProperty("Cm1Hub").GetValue(tmpA, null);
                            Cm1 = (float)tmpA.GetType().GetProperty("Cm1").GetValue(tmpA, null);
                            Cm1Shr = (float)tmpA.GetType().GetProperty("Cm1Shr").GetValue(tmpA, null);
                            U1Hub = (float)tmpA.GetType().GetProperty("U1Hub").GetValue(tmpA, null);
                            U1 = (float)tmpA.GetType().GetProperty("U1").GetValue(tmpA, null);
                            U1Shr = (float)tmpA.GetType().GetProperty("U1Shr").GetValue(tmpA, null);
                            W1Hub = (float)tmpA.GetType().GetProperty("W1Hub").GetValue(tmpA, null);
                            W1 = (float)tmpA.GetType().GetProperty("W1").GetValue(tmpA, null);
                            W1Shr = (float)tmpA.GetType().GetProperty("W1Shr").GetValue(tmpA, null);
                            Beta1Hub = (float)tmpA.GetType().GetProperty("Beta1Hub").GetValue(tmpA, null);
                            Beta1 = (float)tmpA.GetType().GetProperty("Beta1").GetValue(tmpA, null);
                            Beta1Shr = (float)tmpA.GetType().GetProperty("Beta1Shr").GetValue(tmpA, null);
                            IncHub = (float)tmpA.GetType().GetProperty("IncHub").GetValue(tmpA, null);
                            Inc = (float)tmpA.GetType().GetProperty("Inc").GetValue(tmpA, null);
                            IncShr = (float)tmpA.GetType().GetProperty("IncShr").GetValue(tmpA, null);
                            Beta2 = (float)tmpA.GetType().GetProperty("Beta2").GetValue(tmpA, null);
                            W2 = (float)tmpA.GetType().GetProperty("W2").GetValue(tmpA, null);
                            Alpha2 = (float)tmpA.GetType().GetProperty("Alpha2").GetValue(tmpA, null);
                            C2 = (float)tmpA.GetType().GetProperty("C2").GetValue(tmpA, null);
                            U2 = (float)tmpA.GetType().GetProperty("U2").GetValue(tmpA, null);
                            Cus = (float)tmpA.GetType().GetProperty("Cus").GetValue(tmpA, null);
                            // SlipRatio is derived here rather than read: Cus divided by U2, so
                            // Cus = 12 and U2 = 30 give 0.4. If U2 is 0, the float division gives
                            // infinity, or NaN when Cus is also 0. The later scan tests only for
                            // NaN, so an infinity passes through unchanged.
                            SlipRatio = Cus / U2;
                            Cu2 = (float)tmpA.GetType().GetProperty("Cu2").GetValue(tmpA, null);
                            Omega_s = (float)tmpA.GetType().GetProperty("Omega_s").GetValue(tmpA, null);
                            Ns = (float)tmpA.GetType().GetProperty("Ns").GetValue(tmpA, null);
                            Nq = (float)tmpA.GetType().GetProperty("Nq").GetValue(tmpA, null);
                            Nss = (float)tmpA.GetType().GetProperty("Nss").GetValue(tmpA, null);
                            // Shaft power is divided by 1000 because it is written in kW; a model
                            // value of 15000 becomes 15.
                            PowShaft = (float)tmpA.GetType().GetProperty("PowShaft").GetValue(tmpA, null) / 1000;
                            HeadCoeff = (float)tmpA.GetType().GetProperty("HeadCoeff").GetValue(tmpA, null);
                            FlowCoeff = (float)tmpA.GetType().GetProperty("FlowCoeff").GetValue(tmpA, null);
                            Ks = (float)tmpA.GetType().GetProperty("Ks").GetValue(tmpA, null);
                            NPSHr = (float)tmpA.GetType().GetProperty("NPSHr").GetValue(tmpA, null);
                            DiffRatio = (float)tmpA.GetType().GetProperty("DiffRatio").GetValue(tmpA, null);
                            // The four efficiencies are read unscaled and are written as bare
                            // floats with no unit.
                            HydEff = (float)tmpA.GetType().GetProperty("HydEff").GetValue(tmpA, null);
                            VolEff = (float)tmpA.GetType().GetProperty("VolEff").GetValue(tmpA, null);
                            MechEff = (float)tmpA.GetType().GetProperty("MechEff").GetValue(tmpA, null);
                            PumpEff = (float)tmpA.GetType().GetProperty("PumpEff").GetValue(tmpA, null);
                            break;

                        case "vane":
                            // A vane stage is rebuilt from default aero and geometry and run
                            // through Meanline, but none of its results are read. It therefore
                            // changes no result local.
                            mt.Components[i] = new CPDCore.vane(new CPDCore.vaneAero(), new CPDCore.vaneGeom());
                            mt.Components[i].Meanline();
                            break;

                        case "volute":
                            // Initialise volute
                            if (float.IsNaN(D2))
                            {
                                // The impeller outputs that the volute uses are checked before it
                                // is built. Any NaN fails the whole update with a user-readable
                                // exception before any project property is written. These checks
                                // catch only NaN; a value left at 0 because no impeller ran passes
                                // them.
                                throw new Melmedex.Core.Commands.UserReadableFailureException(
                                    "VistaCPD. Invalid value for impeller tip diameter");
                            }

                            if (float.IsNaN(B2))
                            {
                                throw new Melmedex.Core.Commands.UserReadableFailureException(
                                    "VistaCPD. Invalid value for impeller tip width");
                            }

                            if (float.IsNaN(Thk))
                            {
                                throw new Melmedex.Core.Commands.UserReadableFailureException(
                                    "VistaCPD. Invalid value for impeller vane thickness");
                            }

                            if (float.IsNaN(Theta2))
                            {
                                throw new Melmedex.Core.Commands.UserReadableFailureException(
                                    "VistaCPD. Invalid value for impeller trailing edge inclination");
                            }

                            // The volute aero model gets the same volume flow in m^3 hr^-1 as the
                            // impeller, plus the impeller's Cu2 as read, without scaling.
                            CPDCore.voluteAero vAero = new CPDCore.voluteAero(initVolFlow, Cu2);
                            // The volute geometry gets half of D2 in the scaled form read above,
                            // so D2 = 250 passes 125. B2 and Thk are also passed after their ×1000
                            // scaling, and Theta2 in degrees. The section count and the shape and
                            // user-override options come straight from the inputs.
                            CPDCore.voluteGeom vGeom = new CPDCore.voluteGeom(0.5f * D2,
                                                                               B2,
                                                                               Thk,
                                                                               initThetaCR,
                                                                               Theta2,
                                                                               initNSec,
                                                                               initElliptic,
                                                                               initRectangular,
                                                                               initAspectRatio,
                                                                               initUserDiamDiff,
                                                                               initDiamDiffUser,
                                                                               initUserLengthDiff,
                                                                               initLengthDiffUser);

                            // Meanline must run on the new volute before its Geom is read. Reusing
                            // tmpG only rebinds the local variable to the volute's geometry
                            // object.
                            mt.Components[i] = new CPDCore.volute(vAero, vGeom);
                            mt.Components[i].Meanline();

                            // Retrieve results
                            tmpG = mt.Components[i].Geom;

                            // Volute lengths are multiplied by 1000 to match the mm written later.
                            // ThetaDiff stays unscaled, in degrees.
                            ShrThk = (float)tmpG.GetType().GetProperty("ShrThk").GetValue(tmpG, null) * 1000;
                            AxClear = (float)tmpG.GetType().GetProperty("AxClear").GetValue(tmpG, null) * 1000;
                            B3 = (float)tmpG.GetType().GetProperty("B3").GetValue(tmpG, null) * 1000;
                            TongueThk = (float)tmpG.GetType().GetProperty("TongueThk").GetValue(tmpG, null) * 1000;
                            TongueClear = (float)tmpG.GetType().GetProperty("TongueClear").GetValue(tmpG, null) * 1000;
                            R3 = (float)tmpG.GetType().GetProperty("R3").GetValue(tmpG, null) * 1000;
                            DiamDiff = (float)tmpG.GetType().GetProperty("DiamDiff").GetValue(tmpG, null) * 1000;
                            LengthDiff = (float)tmpG.GetType().GetProperty("LengthDiff").GetValue(tmpG, null) * 1000;
                            HeightDiff = (float)tmpG.GetType().GetProperty("HeightDiff").GetValue(tmpG, null) * 1000;
                            ThetaDiff = (float)tmpG.GetType().GetProperty("ThetaDiff").GetValue(tmpG, null);
                            // The area is multiplied by 1000000 to match mm^2, so a model value of
                            // 0.0012 becomes 1200.
                            AreaDiff = (float)tmpG.GetType().GetProperty("AreaDiff").GetValue(tmpG, null) * 1000000;
                            // Each per-section list is replaced by the list the geometry returns
                            // and then scaled element by element. The loops run to initNSec, so a
                            // returned list shorter than initNSec throws
                            // ArgumentOutOfRangeException, and entries past initNSec stay
                            // unscaled.
                            R = (List<float>)tmpG.GetType().GetProperty("R").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { R[j] = R[j] * 1000; }
                            Router = (List<float>)tmpG.GetType().GetProperty("Router").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { Router[j] = Router[j] * 1000; }
                            A = (List<float>)tmpG.GetType().GetProperty("A").GetValue(tmpG, null);
                            // A is scaled by 1000000 for mm^2, the same factor as AreaDiff. The
                            // other per-section lists use 1000.
                            for (int j = 0; j < initNSec; j++) { A[j] = A[j] * 1000000; }

                            // The Rminor, Rmajor, Height and Width lists are lengths and are
                            // scaled by 1000, like R and Router.
                            Rminor = (List<float>)tmpG.GetType().GetProperty("Rminor").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { Rminor[j] = Rminor[j] * 1000; }
                            Rmajor = (List<float>)tmpG.GetType().GetProperty("Rmajor").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { Rmajor[j] = Rmajor[j] * 1000; }
                            Height = (List<float>)tmpG.GetType().GetProperty("Height").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { Height[j] = Height[j] * 1000; }
                            Width = (List<float>)tmpG.GetType().GetProperty("Width").GetValue(tmpG, null);
                            for (int j = 0; j < initNSec; j++) { Width[j] = Width[j] * 1000; }
                            break;

                        case "duct":
                            // A duct stage is handled like a vane stage: it is rebuilt with
                            // defaults and run, and it yields no results.
                            mt.Components[i] = new CPDCore.duct(new CPDCore.ductAero(), new CPDCore.ductGeom());
                            mt.Components[i].Meanline();
                            break;
                    }

                }

                // Check if any results have value NaN
                bool resultsNaN = false;
                // A NaN result is overwritten with this sentinel so the project holds a number,
                // and resultsNaN records that at least one was seen. The sentinel then goes
                // through the same scaling and unit conversion as a real value. In non-SI mode a
                // D2 sentinel of -999999 mm is written as about -39370 in, and a beta control X
                // sentinel becomes -99999900.
                float NaNReplacement = -999999f;

                #region check for NaNs

                // Impeller
                float*[] rTmpf = { &DShaft, &DEyeHub, &DEye, &Thk, &D1Hub, &D1, &D1Shr, &Beta1BladeHub, &Beta1Blade, &Beta1BladeShr,
                    &Cu1Hub, &Cu1, &Cu1Shr, &Cm1Hub, &Cm1, &Cm1Shr, &U1Hub, &U1, &U1Shr, &W1Hub, &W1, &W1Shr,
                    &Beta1Hub, &Beta1, &Beta1Shr, &IncHub, &Inc, &IncShr, &D2, &B2, &Beta2, &W2, &Alpha2, &C2, &U2, &Cus, &SlipRatio, &Cu2,
                    &HydEff, &VolEff, &MechEff, &PumpEff, &Theta2, &HubThetaLE, &ShrThetaLE, &Rake };

                // rTmpf holds the addresses of the result locals so one loop can test each value
                // and overwrite it in place. Taking the address of a local needs the unsafe method
                // but no fixed block, because locals do not move. A result local added later must
                // also be added to a pointer array or list here, or its NaN will be neither
                // flagged nor replaced.
                for (int i = 0; i < rTmpf.Length; i++)
                {
                    // The flag is only ever set to true and never cleared, so one NaN anywhere
                    // keeps it set. The replacement on the next line tests the value again, which
                    // still holds the original at that point.
                    resultsNaN = float.IsNaN(*rTmpf[i]) ? true : resultsNaN;
                    *rTmpf[i] = float.IsNaN(*rTmpf[i]) ? NaNReplacement : *rTmpf[i];
                }

                // PointF is a struct, so each coordinate is written back through the array
                // element. X and Y are tested separately, so a point can have one coordinate
                // replaced while the other keeps its value.
                for (int i = 0; i < HubBetaCtrl.Length; i++)
                {
                    resultsNaN = float.IsNaN(HubBetaCtrl[i].X) ? true : resultsNaN;
                    HubBetaCtrl[i].X = float.IsNaN(HubBetaCtrl[i].X) ? NaNReplacement : HubBetaCtrl[i].X;
                    resultsNaN = float.IsNaN(HubBetaCtrl[i].Y) ? true : resultsNaN;
                    HubBetaCtrl[i].Y = float.IsNaN(HubBetaCtrl[i].Y) ? NaNReplacement : HubBetaCtrl[i].Y;
                }

                for (int i = 0; i < ShrBetaCtrl.Length; i++)
                {
                    resultsNaN = float.IsNaN(ShrBetaCtrl[i].X) ? true : resultsNaN;
                    ShrBetaCtrl[i].X = float.IsNaN(ShrBetaCtrl[i].X) ? NaNReplacement : ShrBetaCtrl[i].X;
                    resultsNaN = float.IsNaN(ShrBetaCtrl[i].Y) ? true : resultsNaN;
                    ShrBetaCtrl[i].Y = float.IsNaN(ShrBetaCtrl[i].Y) ? NaNReplacement : ShrBetaCtrl[i].Y;
                }

                // The second pointer group holds the speed numbers, coefficients, shaft power,
                // NPSHr and DiffRatio. It gets the same test and replacement as the first group.
                float*[] rTmpff = { &Omega_s, &Ns, &Nq, &Nss, &PowShaft, &HeadCoeff, &FlowCoeff, &Ks, &NPSHr, &DiffRatio };

                for (int i = 0; i < rTmpff.Length; i++)
                {
                    resultsNaN = float.IsNaN(*rTmpff[i]) ? true : resultsNaN;
                    *rTmpff[i] = float.IsNaN(*rTmpff[i]) ? NaNReplacement : *rTmpff[i];
                }

                // The contour control points are scanned after the beta control points, in the
                // same way. The order of these scans does not affect the result.
                for (int i = 0; i < HubCtrl.Length; i++)
                {
                    resultsNaN = float.IsNaN(HubCtrl[i].X) ? true : resultsNaN;
                    HubCtrl[i].X = float.IsNaN(HubCtrl[i].X) ? NaNReplacement : HubCtrl[i].X;
                    resultsNaN = float.IsNaN(HubCtrl[i].Y) ? true : resultsNaN;
                    HubCtrl[i].Y = float.IsNaN(HubCtrl[i].Y) ? NaNReplacement : HubCtrl[i].Y;
                }

                for (int i = 0; i < ShrCtrl.Length; i++)
                {
                    resultsNaN = float.IsNaN(ShrCtrl[i].X) ? true : resultsNaN;
                    ShrCtrl[i].X = float.IsNaN(ShrCtrl[i].X) ? NaNReplacement : ShrCtrl[i].X;
                    resultsNaN = float.IsNaN(ShrCtrl[i].Y) ? true : resultsNaN;
                    ShrCtrl[i].Y = float.IsNaN(ShrCtrl[i].Y) ? NaNReplacement : ShrCtrl[i].Y;
                }

                // The leading-edge points are single struct locals, so their two coordinates are
                // handled directly without a loop.
                resultsNaN = float.IsNaN(HubLE.X) ? true : resultsNaN;
                HubLE.X = float.IsNaN(HubLE.X) ? NaNReplacement : HubLE.X;
                resultsNaN = float.IsNaN(HubLE.Y) ? true : resultsNaN;
                HubLE.Y = float.IsNaN(HubLE.Y) ? NaNReplacement : HubLE.Y;

                resultsNaN = float.IsNaN(ShrLE.X) ? true : resultsNaN;
                ShrLE.X = float.IsNaN(ShrLE.X) ? NaNReplacement : ShrLE.X;
                resultsNaN = float.IsNaN(ShrLE.Y) ? true : resultsNaN;
                ShrLE.Y = float.IsNaN(ShrLE.Y) ? NaNReplacement : ShrLE.Y;

                // Volute
                float*[] vTmpf = { &ShrThk, &AxClear, &B3, &TongueThk, &TongueClear, &R3, &DiamDiff, &LengthDiff, &HeightDiff, &ThetaDiff, &AreaDiff };

                // Volute scalars go through the same pointer loop. They still hold 0 if the volute
                // case did not run.
                for (int i = 0; i < vTmpf.Length; i++)
                {
                    resultsNaN = float.IsNaN(*vTmpf[i]) ? true : resultsNaN;
                    *vTmpf[i] = float.IsNaN(*vTmpf[i]) ? NaNReplacement : *vTmpf[i];
                }

                // The seven per-section lists are gathered so one nested loop can scan them. The
                // inner bound is R's count for every list, so all seven are expected to have at
                // least that many entries. Each element is written back through the list indexer.
                List<float>[] vTmpl = { R, Router, A, Rminor, Rmajor, Height, Width };

                for (int i = 0; i < vTmpl.Length; i++)
                {
                    for (int j = 0; j < vTmpl[0].Count; j++)
                    {
                        resultsNaN = float.IsNaN(vTmpl[i][j]) ? true : resultsNaN;
                        vTmpl[i][j] = float.IsNaN(vTmpl[i][j]) ? NaNReplacement : vTmpl[i][j];
                    }
                }

                #endregion

                // Add values to project data
                using (var writeLock = context.ContainerWriteLock(Container.ContainerReference))
                {
                    // The writes in this block happen under one container write lock, which is
                    // released when the using block ends, including when a SetProperty call
                    // throws. SIunits selects the unit system: in SI the scaled mm and m s^-1
                    // values are stored as they are, and otherwise each is converted to in or ft
                    // s^-1 first. For example, a D2 of 250 mm is stored as about 9.84 in.
                    if (SIunits == true)
                    {
                        context.Project.SetProperty(GetDataReference(), "DShaft", new Melmedex.Core.Units.Quantity(DShaft, "mm"));
                        context.Project.SetProperty(GetDataReference(), "DEyeHub", new Melmedex.Core.Units.Quantity(DEyeHub, "mm"));
                        context.Project.SetProperty(GetDataReference(), "DEye", new Melmedex.Core.Units.Quantity(DEye, "mm"));
                        context.Project.SetProperty(GetDataReference(), "Thk", new Melmedex.Core.Units.Quantity(Thk, "mm"));
                        context.Project.SetProperty(GetDataReference(), "D1Hub", new Melmedex.Core.Units.Quantity(D1Hub, "mm"));
                        context.Project.SetProperty(GetDataReference(), "D1", new Melmedex.Core.Units.Quantity(D1, "mm"));
                        context.Project.SetProperty(GetDataReference(), "D1Shr", new Melmedex.Core.Units.Quantity(D1Shr, "mm"));
                        context.Project.SetProperty(GetDataReference(), "Cu1Hub", new Melmedex.Core.Units.Quantity(Cu1Hub, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu1", new Melmedex.Core.Units.Quantity(Cu1, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu1Shr", new Melmedex.Core.Units.Quantity(Cu1Shr, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1Hub", new Melmedex.Core.Units.Quantity(Cm1Hub, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1", new Melmedex.Core.Units.Quantity(Cm1, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1Shr", new Melmedex.Core.Units.Quantity(Cm1Shr, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1Hub", new Melmedex.Core.Units.Quantity(U1Hub, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1", new Melmedex.Core.Units.Quantity(U1, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1Shr", new Melmedex.Core.Units.Quantity(U1Shr, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1Hub", new Melmedex.Core.Units.Quantity(W1Hub, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1", new Melmedex.Core.Units.Quantity(W1, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1Shr", new Melmedex.Core.Units.Quantity(W1Shr, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "D2", new Melmedex.Core.Units.Quantity(D2, "mm"));
                        context.Project.SetProperty(GetDataReference(), "B2", new Melmedex.Core.Units.Quantity(B2, "mm"));
                        context.Project.SetProperty(GetDataReference(), "W2", new Melmedex.Core.Units.Quantity(W2, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "C2", new Melmedex.Core.Units.Quantity(C2, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cus", new Melmedex.Core.Units.Quantity(Cus, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U2", new Melmedex.Core.Units.Quantity(U2, "m s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu2", new Melmedex.Core.Units.Quantity(Cu2, "m s^-1"));
                    }
                    else
                    {
                        context.Project.SetProperty(GetDataReference(), "DShaft", new Melmedex.Core.Units.Quantity(DShaft, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "DEyeHub", new Melmedex.Core.Units.Quantity(DEyeHub, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "DEye", new Melmedex.Core.Units.Quantity(DEye, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "Thk", new Melmedex.Core.Units.Quantity(Thk, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "D1Hub", new Melmedex.Core.Units.Quantity(D1Hub, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "D1", new Melmedex.Core.Units.Quantity(D1, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "D1Shr", new Melmedex.Core.Units.Quantity(D1Shr, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "Cu1Hub", new Melmedex.Core.Units.Quantity(Cu1Hub, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu1", new Melmedex.Core.Units.Quantity(Cu1, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu1Shr", new Melmedex.Core.Units.Quantity(Cu1Shr, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1Hub", new Melmedex.Core.Units.Quantity(Cm1Hub, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1", new Melmedex.Core.Units.Quantity(Cm1, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cm1Shr", new Melmedex.Core.Units.Quantity(Cm1Shr, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1Hub", new Melmedex.Core.Units.Quantity(U1Hub, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1", new Melmedex.Core.Units.Quantity(U1, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U1Shr", new Melmedex.Core.Units.Quantity(U1Shr, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1Hub", new Melmedex.Core.Units.Quantity(W1Hub, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1", new Melmedex.Core.Units.Quantity(W1, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "W1Shr", new Melmedex.Core.Units.Quantity(W1Shr, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "D2", new Melmedex.Core.Units.Quantity(D2, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "B2", new Melmedex.Core.Units.Quantity(B2, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "W2", new Melmedex.Core.Units.Quantity(W2, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "C2", new Melmedex.Core.Units.Quantity(C2, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cus", new Melmedex.Core.Units.Quantity(Cus, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "U2", new Melmedex.Core.Units.Quantity(U2, "m s^-1").ConvertUnit("ft s^-1"));
                        context.Project.SetProperty(GetDataReference(), "Cu2", new Melmedex.Core.Units.Quantity(Cu2, "m s^-1").ConvertUnit("ft s^-1"));
                    }

                    // Angles are written in degrees in both unit systems. SlipRatio and the four
                    // efficiencies are written as bare floats with no unit.
                    context.Project.SetProperty(GetDataReference(), "Beta1BladeHub", new Melmedex.Core.Units.Quantity(Beta1BladeHub, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1Blade", new Melmedex.Core.Units.Quantity(Beta1Blade, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1BladeShr", new Melmedex.Core.Units.Quantity(Beta1BladeShr, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1Hub", new Melmedex.Core.Units.Quantity(Beta1Hub, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1", new Melmedex.Core.Units.Quantity(Beta1, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1Shr", new Melmedex.Core.Units.Quantity(Beta1Shr, "degree"));
                    context.Project.SetProperty(GetDataReference(), "IncHub", new Melmedex.Core.Units.Quantity(IncHub, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Inc", new Melmedex.Core.Units.Quantity(Inc, "degree"));
                    context.Project.SetProperty(GetDataReference(), "IncShr", new Melmedex.Core.Units.Quantity(IncShr, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta2", new Melmedex.Core.Units.Quantity(Beta2, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Alpha2", new Melmedex.Core.Units.Quantity(Alpha2, "degree"));
                    context.Project.SetProperty(GetDataReference(), "SlipRatio", SlipRatio);
                    context.Project.SetProperty(GetDataReference(), "HydEff", HydEff);
                    context.Project.SetProperty(GetDataReference(), "VolEff", VolEff);
                    context.Project.SetProperty(GetDataReference(), "MechEff", MechEff);
                    context.Project.SetProperty(GetDataReference(), "PumpEff", PumpEff);
                    context.Project.SetProperty(GetDataReference(), "Theta2", new Melmedex.Core.Units.Quantity(Theta2, "degree"));
                    context.Project.SetProperty(GetDataReference(), "HubThetaLE", new Melmedex.Core.Units.Quantity(HubThetaLE, "degree"));
                    context.Project.SetProperty(GetDataReference(), "ShrThetaLE", new Melmedex.Core.Units.Quantity(ShrThetaLE, "degree"));
                    context.Project.SetProperty(GetDataReference(), "Rake", new Melmedex.Core.Units.Quantity(Rake, "degree"));
                    // Only the first four beta control points are written. Their X values are
                    // multiplied by 100 and stored as bare floats, so 0.25 becomes 25, and their Y
                    // values are stored as degrees.
                    List<float> hbctrlx = new List<float>();
                    for (int i = 0; i < 4; i++)
                    {
                        hbctrlx.Add(HubBetaCtrl[i].X * 100);
                    }
                    context.Project.SetProperty(GetDataReference(), "HubBetaCtrlX", hbctrlx);
                    List<Melmedex.Core.Units.Quantity> hbctrly = new List<Melmedex.Core.Units.Quantity>();
                    for (int i = 0; i < 4; i++)
                    {
                        hbctrly.Add(new Melmedex.Core.Units.Quantity(HubBetaCtrl[i].Y, "degree"));
                    }
                    context.Project.SetProperty(GetDataReference(), "HubBetaCtrlY", hbctrly);
                    // Fresh lists are created for the shroud points instead of clearing the old
                    // ones, so the list objects already passed for the hub points are not changed
                    // afterwards.
                    hbctrlx = new List<float>();
                    for (int i = 0; i < 4; i++)
                    {
                        hbctrlx.Add(ShrBetaCtrl[i].X * 100);
                    }
                    context.Project.SetProperty(GetDataReference(), "ShrBetaCtrlX", hbctrlx);
                    hbctrly = new List<Melmedex.Core.Units.Quantity>();
                    for (int i = 0; i < 4; i++)
                    {
                        hbctrly.Add(new Melmedex.Core.Units.Quantity(ShrBetaCtrl[i].Y, "degree"));
                    }
                    context.Project.SetProperty(GetDataReference(), "ShrBetaCtrlY", hbctrly);

                    // Unit dependent
                    if (SIunits)
                    {
                        // Shaft power was scaled to kW when read and is stored as kW or HP. NPSHr
                        // was read unscaled, is tagged m, and is stored as m or ft.
                        context.Project.SetProperty(GetDataReference(), "PowShaft", new Melmedex.Core.Units.Quantity(PowShaft, "kW"));
                        context.Project.SetProperty(GetDataReference(), "NPSHr", new Melmedex.Core.Units.Quantity(NPSHr, "m"));
                    }
                    else
                    {
                        context.Project.SetProperty(GetDataReference(), "PowShaft", new Melmedex.Core.Units.Quantity(PowShaft, "kW").ConvertUnit("HP"));
                        context.Project.SetProperty(GetDataReference(), "NPSHr", new Melmedex.Core.Units.Quantity(NPSHr, "m").ConvertUnit("ft"));
                    }

                    // The property key is OmegaS although the local is named Omega_s, and several
                    // later keys also differ from their local names. A rename must keep the keys
                    // the project expects. The speed numbers and coefficients are written as bare
                    // floats in both unit systems.
                    context.Project.SetProperty(GetDataReference(), "OmegaS", Omega_s);
                    context.Project.SetProperty(GetDataReference(), "Ns", Ns);
                    context.Project.SetProperty(GetDataReference(), "Nq", Nq);
                    context.Project.SetProperty(GetDataReference(), "Nss", Nss);

                    context.Project.SetProperty(GetDataReference(), "HeadCoeff", HeadCoeff);
                    context.Project.SetProperty(GetDataReference(), "FlowCoeff", FlowCoeff);
                    context.Project.SetProperty(GetDataReference(), "Ks", Ks);
                    context.Project.SetProperty(GetDataReference(), "DiffRatio", DiffRatio);

                    // Unit dependent
                    if (SIunits)
                    {
                        // Leading-edge and contour control points were not scaled when read, so
                        // they are tagged m here and converted. For example, 0.05 m is stored as
                        // 50 mm in SI, or about 1.97 in otherwise. Only indices 0 to 3 of HubCtrl
                        // and ShrCtrl are written.
                        context.Project.SetProperty(GetDataReference(), "HubLE_X", new Melmedex.Core.Units.Quantity(HubLE.X, "m").ConvertUnit("mm"));
                        context.Project.SetProperty(GetDataReference(), "HubLE_Y", new Melmedex.Core.Units.Quantity(HubLE.Y, "m").ConvertUnit("mm"));
                        context.Project.SetProperty(GetDataReference(), "ShrLE_X", new Melmedex.Core.Units.Quantity(ShrLE.X, "m").ConvertUnit("mm"));
                        context.Project.SetProperty(GetDataReference(), "ShrLE_Y", new Melmedex.Core.Units.Quantity(ShrLE.Y, "m").ConvertUnit("mm"));
                        List<Melmedex.Core.Units.Quantity> locx = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locx.Add(new Melmedex.Core.Units.Quantity(HubCtrl[i].X, "m").ConvertUnit("mm"));
                        }
                        context.Project.SetProperty(GetDataReference(), "HubCtrlX", locx);
                        List<Melmedex.Core.Units.Quantity> locy = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locy.Add(new Melmedex.Core.Units.Quantity(HubCtrl[i].Y, "m").ConvertUnit("mm"));
                        }
                        context.Project.SetProperty(GetDataReference(), "HubCtrlY", locy);
                        locx = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locx.Add(new Melmedex.Core.Units.Quantity(ShrCtrl[i].X, "m").ConvertUnit("mm"));
                        }
                        context.Project.SetProperty(GetDataReference(), "ShrCtrlX", locx);
                        locy = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locy.Add(new Melmedex.Core.Units.Quantity(ShrCtrl[i].Y, "m").ConvertUnit("mm"));
                        }
                        context.Project.SetProperty(GetDataReference(), "ShrCtrlY", locy);
                    }
                    else
                    {
                        // The non-SI branch writes the same keys as the SI branch, with each metre
                        // value converted to inches instead of millimetres.
                        context.Project.SetProperty(GetDataReference(), "HubLE_X", new Melmedex.Core.Units.Quantity(HubLE.X, "m").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "HubLE_Y", new Melmedex.Core.Units.Quantity(HubLE.Y, "m").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "ShrLE_X", new Melmedex.Core.Units.Quantity(ShrLE.X, "m").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "ShrLE_Y", new Melmedex.Core.Units.Quantity(ShrLE.Y, "m").ConvertUnit("in"));
                        List<Melmedex.Core.Units.Quantity> locx = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locx.Add(new Melmedex.Core.Units.Quantity(HubCtrl[i].X, "m").ConvertUnit("in"));
                        }
                        context.Project.SetProperty(GetDataReference(), "HubCtrlX", locx);
                        List<Melmedex.Core.Units.Quantity> locy = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locy.Add(new Melmedex.Core.Units.Quantity(HubCtrl[i].Y, "m").ConvertUnit("in"));
                        }
                        context.Project.SetProperty(GetDataReference(), "HubCtrlY", locy);
                        locx = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locx.Add(new Melmedex.Core.Units.Quantity(ShrCtrl[i].X, "m").ConvertUnit("in"));
                        }
                        context.Project.SetProperty(GetDataReference(), "ShrCtrlX", locx);
                        locy = new List<Melmedex.Core.Units.Quantity>();
                        for (int i = 0; i < 4; i++)
                        {
                            locy.Add(new Melmedex.Core.Units.Quantity(ShrCtrl[i].Y, "m").ConvertUnit("in"));
                        }
                        context.Project.SetProperty(GetDataReference(), "ShrCtrlY", locy);
                    }

                    // Unit dependent
                    if (SIunits)
                    {

                        // Volute scalars are written under their own property names, and the
                        // per-section lists under the VolA, VolR, VolRouter, RMajor, RMinor,
                        // VolHeight and VolWidth keys. Each list is passed to MakeListOfQuantities
                        // with the unit its values were scaled to.
                        context.Project.SetProperty(GetDataReference(), "B3", new Melmedex.Core.Units.Quantity(B3, "mm"));
                        context.Project.SetProperty(GetDataReference(), "R3", new Melmedex.Core.Units.Quantity(R3, "mm"));
                        context.Project.SetProperty(GetDataReference(), "TongueClear", new Melmedex.Core.Units.Quantity(TongueClear, "mm"));
                        context.Project.SetProperty(GetDataReference(), "TongueThk", new Melmedex.Core.Units.Quantity(TongueThk, "mm"));
                        context.Project.SetProperty(GetDataReference(), "AreaDiff", new Melmedex.Core.Units.Quantity(AreaDiff, "mm^2"));
                        context.Project.SetProperty(GetDataReference(), "LengthDiff", new Melmedex.Core.Units.Quantity(LengthDiff, "mm"));
                        context.Project.SetProperty(GetDataReference(), "HeightDiff", new Melmedex.Core.Units.Quantity(HeightDiff, "mm"));
                        context.Project.SetProperty(GetDataReference(), "DiamDiff", new Melmedex.Core.Units.Quantity(DiamDiff, "mm"));
                        context.Project.SetProperty(GetDataReference(), "VolA", MakeListOfQuantities(A, "mm^2"));
                        context.Project.SetProperty(GetDataReference(), "VolR", MakeListOfQuantities(R, "mm"));
                        context.Project.SetProperty(GetDataReference(), "VolRouter", MakeListOfQuantities(Router, "mm"));
                        context.Project.SetProperty(GetDataReference(), "RMajor", MakeListOfQuantities(Rmajor, "mm"));
                        context.Project.SetProperty(GetDataReference(), "RMinor", MakeListOfQuantities(Rminor, "mm"));
                        context.Project.SetProperty(GetDataReference(), "VolHeight", MakeListOfQuantities(Height, "mm"));
                        context.Project.SetProperty(GetDataReference(), "VolWidth", MakeListOfQuantities(Width, "mm"));
                    }
                    else
                    {
                        // In non-SI mode the list built in mm or mm^2 is passed to
                        // ConvertListOfQuantities with the target unit. For example, an area of
                        // 1200 mm^2 becomes about 1.86 in^2.
                        context.Project.SetProperty(GetDataReference(), "B3", new Melmedex.Core.Units.Quantity(B3, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "R3", new Melmedex.Core.Units.Quantity(R3, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "TongueClear", new Melmedex.Core.Units.Quantity(TongueClear, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "TongueThk", new Melmedex.Core.Units.Quantity(TongueThk, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "AreaDiff", new Melmedex.Core.Units.Quantity(AreaDiff, "mm^2").ConvertUnit("in^2"));
                        context.Project.SetProperty(GetDataReference(), "LengthDiff", new Melmedex.Core.Units.Quantity(LengthDiff, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "HeightDiff", new Melmedex.Core.Units.Quantity(HeightDiff, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "DiamDiff", new Melmedex.Core.Units.Quantity(DiamDiff, "mm").ConvertUnit("in"));
                        context.Project.SetProperty(GetDataReference(), "VolA", ConvertListOfQuantities(MakeListOfQuantities(A, "mm^2"), "in^2"));
                        context.Project.SetProperty(GetDataReference(), "VolR", ConvertListOfQuantities(MakeListOfQuantities(R, "mm"), "in"));
                        context.Project.SetProperty(GetDataReference(), "VolRouter", ConvertListOfQuantities(MakeListOfQuantities(Router, "mm"), "in"));
                        context.Project.SetProperty(GetDataReference(), "RMajor", ConvertListOfQuantities(MakeListOfQuantities(Rmajor, "mm"), "in"));
                        context.Project.SetProperty(GetDataReference(), "RMinor", ConvertListOfQuantities(MakeListOfQuantities(Rminor, "mm"), "in"));
                        context.Project.SetProperty(GetDataReference(), "VolHeight", ConvertListOfQuantities(MakeListOfQuantities(Height, "mm"), "in"));
                        context.Project.SetProperty(GetDataReference(), "VolWidth", ConvertListOfQuantities(MakeListOfQuantities(Width, "mm"), "in"));
                    }

                    // ThetaDiff is written in degrees whichever unit system is active.
                    context.Project.SetProperty(GetDataReference(), "ThetaDiff", new Melmedex.Core.Units.Quantity(ThetaDiff, "degree"));
                }

                // The Updated state is set and the container is signalled under a second, separate
                // write lock. This runs only after every write above has succeeded, because an
                // exception there skips this block.
                using (var writeLock = context.ContainerWriteLock(Container.ContainerReference))
                {
                    context.Project.SetProperty(GetDataReference(), "State", State.Updated);
                    Container.SignalUpdated();
                }

                // Display error if any values are NaN
                if (resultsNaN == true)
                {
                    // The warning is raised after the results and the Updated state have been
                    // stored. A run with NaN values therefore still completes and keeps the
                    // sentinel values in the project, and the message only tells the user that
                    // some values are invalid.
                    ErrorMessage.showMessage(context, MessageType.Warning, "VistaCPD", Melmedex.Core.Locale.Message.Format("Vista CPD. Some of the results values are invalid."));
                }

            }
            else
            {
                // Reached when the platform is neither Win32 nor Win64 and the beta-options
                // preference is false. Nothing has been computed or written at this point.
                throw new Melmedex.Core.Commands.UserReadableFailureException(Melmedex.Core.Locale.Message.Format("Vista CPD is only available on Windows platforms."));
            }
        }

    }
}
