/*
 * Runs the radial turbine design calculation for this data object and publishes its results as
 * project properties. Update first copies the user inputs into locals under a container write
 * lock, each requested in a fixed unit. It then clears TransferData on the container's first
 * geometry and physics providers, builds the aerodynamics and geometry inputs, runs
 * Turbine.Calculate, and writes scalar and curve results back in SI or imperial display units. Any
 * NaN result is replaced by a sentinel before it is written, and a warning is shown at the end.
 * When the spanwise distribution option is Model, a quasi-orthogonal grid is also built, formatted
 * as five labelled text sections and passed to both providers; then the object is marked up to
 * date.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.RTDCore;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// VistaRTD Blade Design Toll
    /// </summary>
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, RTDGUI.IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {

        /// <summary>
        /// Update Call,to show vistaRTD output
        /// </summary>
        /// <param name="context"></param>
        public override unsafe void Update(IFullContext context)
        {
            // The calculation runs only when the configured platform string is exactly "Win32" or
            // "Win64", or when the "ShowBetaOptions" preference returns true. The preference
            // result is cast straight to bool. In every other case the else branch throws a
            // UserReadableFailureException, so nothing below runs and no property is touched.
            if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" ||
                ApplicationConfiguration.DefaultConfiguration.Platform == "Win64" ||
                (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
            {
                // Everything from input capture to the final state change sits in this try. Any
                // exception raised on the way, whether from property access, the turbine
                // calculation or the grid building, is rethrown by the catch below as a
                // UserReadableFailureException that carries the same message.
                try
                {
                    // These locals are declared outside the locked block that fills them, so they
                    // stay in scope after the lock is released and can feed the aerodynamics and
                    // geometry constructors. Several of them are also reused later as pointer
                    // targets and as transfer values.
                    float U3shroud;
                    float V3rms;
                    float W3shroud;
                    float Vw3rms;
                    float Vax3rms;
                    float Mach3shroud, Mach3rms;
                    TFGeometryProvider geo = null;
                    TFPhysicsProvider tfp = null;
                    float stagTemp, stagPressure, massFlow, expRatio, omega, speedRatio, etaUser, afr, cpUser, rUser;
                    bool relativeInlet;
                    float alpha2User, beta2User;
                    bool relativeExit;
                    float alpha3User, beta3User;
                    bool zeroBetaInlet, siUnits, airOpt, AFROpt, fixedOpt, choke, etaUserOpt;
                    int etaCorrel;
                    float etaNozzle, shroudRatio, hubRatio, blockageFactor;
                    int impellerNumber;
                    float impellerLengthUser, impellerThickness;
                    int nSpan;
                    float clearUser, clearRatioUser;
                    bool clearUserOpt;
                    float roughness;
                    bool impellerLengthOpt;
                    int spanwiseDist;

                    // Inputs are copied into plain locals while the container write lock is held.
                    // The long turbine calculation that follows then works on that snapshot, with
                    // the lock released.
                    using(context.ContainerWriteLock(Container.ContainerReference))
                    {
                        // The first geometry provider and the first physics provider found in the
                        // container are kept. Later they receive the cleared and then rebuilt
                        // TransferData and the GeoData text.
                        geo = ListOperations.First<TFGeometryProvider>(Container.GetDataObjectsByType<TFGeometryProvider>());
                        tfp = ListOperations.First<TFPhysicsProvider>(Container.GetDataObjectsByType<TFPhysicsProvider>());
                        // Each quantity input is requested in a fixed unit here: kelvin, pascal
                        // and kg per second. The calculation therefore always receives the same
                        // units, whatever unit the user entered.
                        stagTemp = (float)(StagTemp.GetConvertedValue("K"));
                        stagPressure = (float)(StagPressure.GetConvertedValue("Pa"));
                        massFlow = (float)(MassFlow.GetConvertedValue("kg s^-1"));
                        expRatio = (ExpRatio);
                        // Rotational speed is requested in revolutions per minute, not radians per
                        // second. It is passed to the calculation in that unit and is also later
                        // handed to the physics provider labelled "rev min^-1".
                        omega = (float)(Omega.GetConvertedValue("rev min^-1"));
                        speedRatio = (SpeedRatio);
                        etaUser = (EtaUser);
                        afr = (AFR);
                        cpUser = (float)(CpUser.GetConvertedValue("J kg^-1 K^-1"));
                        rUser = (float)(RUser.GetConvertedValue("J kg^-1 K^-1"));
                        relativeInlet = (RelativeInlet);
                        // Flow angles are requested in degrees, and the outputs below are treated
                        // as degrees as well, for example when they are wrapped as Quantity(...,
                        // "degree").
                        alpha2User = (float)(Alpha2User.GetConvertedValue("degree"));
                        beta2User = (float)(Beta2User.GetConvertedValue("degree"));
                        relativeExit = (RelativeExit);
                        alpha3User = (float)(Alpha3User.GetConvertedValue("degree"));
                        beta3User = (float)(Beta3User.GetConvertedValue("degree"));
                        zeroBetaInlet = (ZeroBetaInlet);
                        // The flag passed to the calculation is always false. It is independent of
                        // the SIunits property, which only chooses the display units of the
                        // results written further down.
                        siUnits = false;
                        airOpt = (AirOpt);
                        AFROpt = (this.AFROpt);
                        fixedOpt = FixedOpt;
                        // choke is always passed to the aerodynamics model as false. No user
                        // property feeds it.
                        choke = false;
                        etaUserOpt = EtaUserOpt;
                        etaCorrel = EtaCorrel;
                        etaNozzle = EtaNozzle;
                        shroudRatio = ShroudRatio;
                        hubRatio = HubRatio;
                        blockageFactor = 0.000222f; // no longer an option; set to small value
                        impellerNumber = ImpellerNumber;
                        impellerLengthUser = ImpellerLengthUser;
                        // Thickness and clearance are the only geometry inputs requested in
                        // metres. The other geometry values are plain ratios or counts copied as
                        // they stand.
                        impellerThickness = (float)(ImpellerThickness.GetConvertedValue("m"));
                        // nSpan is the number of spanwise sections. Later code indexes span curves
                        // from 0 to nSpan - 1 and divides by nSpan - 1 when blending hub to
                        // shroud, so it must be at least 2 for those weights to be finite.
                        nSpan = this.nSpan;
                        clearUser = (float)(ClearUser.GetConvertedValue("m"));
                        clearRatioUser = (ClearRatioUser);
                        clearUserOpt = ClearUserOpt;
                        roughness = (Roughness);
                        impellerLengthOpt = ImpellerLengthUserOpt;
                        spanwiseDist = SpanwiseDistribution;
                    }
                    // Disable TransferData while we handle geom and physics, to prevent InvalidProcessPropertySetException 
                    using ( context.ContainerWriteLock( this.Container.ContainerReference ) )
                    {
                        context.Project.SetProperty( geo.GetDataReference(), "TransferData", null );
                        context.Project.SetProperty( tfp.GetDataReference(), "TransferData", null );
                    }

                    // Arguments are positional and all of them are floats or bools. Reordering
                    // this list, or the input reads above, would compile but silently swap inputs.
                    // The order must match the aerodynamics constructor exactly.
                    aerodynamics aero = new aerodynamics(stagTemp, stagPressure, massFlow, expRatio, omega, speedRatio, etaUser, afr, cpUser, rUser, relativeInlet, alpha2User, beta2User,
                        relativeExit, alpha3User, beta3User, zeroBetaInlet, siUnits, airOpt, AFROpt, fixedOpt, choke,
                        etaUserOpt, etaCorrel, etaNozzle);

                    // The geometry inputs take the same care as the aerodynamics inputs. They are
                    // positional, and several ints and floats sit next to each other in the list.
                    geometry geom = new geometry(shroudRatio, hubRatio, blockageFactor, impellerNumber, impellerLengthUser, impellerThickness,
                        nSpan, clearUser, clearRatioUser, clearUserOpt, roughness, impellerLengthOpt, spanwiseDist);

                    // Calculate fills turb.Aero and turb.Geom. Every result read below comes from
                    // those two objects, so none of them is valid before this call.
                    Turbine turb = new Turbine(aero, geom);
                    turb.Calculate();

                    // A lean warning is reported, but the results are still published. The warning
                    // does not stop the update.
                    if (turb.LeanWarning)
                        ErrorMessage.showMessage(context, MessageType.Warning, "VistaRTD", Message.Format("Maximum iterations reached in wrap matching routine. The blade lean angle may be problematic."));

                    // Results are copied into local Single variables rather than read in place.
                    // Taking their addresses in the NaN sweep below needs plain local variables.
                    Single Mach2 = turb.Aero.Mach2;
                    Single MachRel2 = turb.Aero.MachRel2;
                    Single U2 = turb.Aero.U2;
                    Single V2 = turb.Aero.V2;
                    Single W2 = turb.Aero.W2;
                    Single Vw2 = turb.Aero.Vw2;
                    Single Vr2 = turb.Aero.Vr2;
                    Single Alpha2 = turb.Aero.Alpha2;
                    Single Beta2 = turb.Aero.Beta2;
                    Mach3rms = turb.Aero.Mach3rms;
                    Mach3shroud = turb.Aero.MachRel3shroud;
                    U3shroud = turb.Aero.U3shroud;
                    V3rms = turb.Aero.V3rms;
                    W3shroud = turb.Aero.W3shroud;
                    Vw3rms = turb.Aero.Vw3rms;
                    Vax3rms = turb.Aero.Vax3rms;
                    Single Alpha3 = turb.Aero.Alpha3;
                    Single Beta3Shroud = turb.Aero.Beta3shroud;
                    // D2, D3hub, D3shroud and D3rms hold radii (R2, R3hub, R3shroud, R3rms). They
                    // are doubled only where they are written out as diameters or as RefDiameter.
                    Single D2 = turb.Geom.R2;
                    Single TipWidth = turb.Geom.H2;
                    Single D3hub = turb.Geom.R3hub;
                    Single D3shroud = turb.Geom.R3shroud;
                    Single D3rms = turb.Geom.R3rms;
                    Single Beta3rms = turb.Aero.Beta3;
                    Single Beta3Hub = turb.Aero.Beta3hub;
                    Single ImpellerLength = turb.Geom.ImpellerLength;
                    Single ClearRatio = turb.Geom.ClearRatio;

                    // OUTPUT
                    Single Cp = turb.Aero.CpMean;
                    // These scalars form the summary output: gas properties, ratios, power,
                    // loading, specific speed, station temperatures and pressures, efficiencies
                    // and loss breakdown. Each one is NaN-checked and written below.
                    Single Gamma = turb.Aero.GammaMean;
                    Single RelVelRatio = turb.Aero.RelVelRatShroud;
                    Single VelRatio1 = turb.Aero.FlowCoeff;
                    Single ExpRatioTs = turb.Aero.ExpRatioTs;
                    Single OvrchkRatio = turb.Aero.OvrChkRatio;
                    Single MrootToverp = turb.Aero.MrootToverP;
                    Single Power = turb.Aero.Power;
                    Single Reaction = turb.Aero.Reaction;
                    Single VelRatio2 = turb.Aero.SpeedRatioStatic;
                    Single Loading = turb.Aero.Loading;
                    Single Ns = turb.Aero.Ns;
                    Single T2 = turb.Aero.T2;
                    // T02 is not computed by the turbine. It is the stagnation temperature input,
                    // echoed back so it can be shown with the other station values.
                    Single T02 = stagTemp;
                    Single P2 = turb.Aero.P2;
                    Single P02 = turb.Aero.P02;
                    Single T3rms = turb.Aero.T3rms;
                    Single T03 = turb.Aero.T03;
                    Single P3rms = turb.Aero.P3rms;
                    Single P03 = turb.Aero.P03;
                    Single EtaStageTT = turb.Aero.EtaStageTT;
                    Single EtaStageTS = turb.Aero.EtaStageTS;
                    Single EtaImpTT = turb.Aero.EtaImpTT;
                    Single EtaImpTS = turb.Aero.EtaImpTS;
                    Single FricLoss = turb.Aero.FricLoss;
                    Single LoadLoss = turb.Aero.LoadLoss;
                    Single ClearLoss = turb.Aero.ClearLoss;
                    Single IncLoss = turb.Aero.IncLoss;
                    Single ExitLoss = turb.Aero.ExitLoss;
                    Single TotalLoss = turb.Aero.TotalLoss;
                    Single NozChkRatio = turb.Aero.NozChkRatio;
                    Single NozExitD = turb.Geom.NozExitDiameter;
                    Single NozVlessRatio = turb.Geom.NozVlessRatio;
                    Single NozThtArea = turb.Geom.NozThtArea;

                    // Hub and shroud outlines each have seven points, read as indices 0 to 6. The
                    // Model branch later relies on indices 0, 1, 5 and 6 of these arrays, taken
                    // directly from turb.Geom.
                    List<float> HubX = new List<float>();
                    List<float> HubY = new List<float>();
                    List<float> ShrX = new List<float>();
                    List<float> ShrY = new List<float>();
                    for (int i = 0; i < 7; i++)
                    {
                        HubX.Add(turb.Geom.Hub[i].X);
                        HubY.Add(turb.Geom.Hub[i].Y);
                        ShrX.Add(turb.Geom.Shr[i].X);
                        ShrY.Add(turb.Geom.Shr[i].Y);
                    }

                    // The inlet control polygon has two points per side.
                    List<float> HubInCtrlX = new List<float>();
                    List<float> HubInCtrlY = new List<float>();
                    List<float> ShrInCtrlX = new List<float>();
                    List<float> ShrInCtrlY = new List<float>();
                    for (int i = 0; i < 2; i++)
                    {
                        HubInCtrlX.Add(turb.Geom.HubInCtrl[i].X);
                        HubInCtrlY.Add(turb.Geom.HubInCtrl[i].Y);
                        ShrInCtrlX.Add(turb.Geom.ShrInCtrl[i].X);
                        ShrInCtrlY.Add(turb.Geom.ShrInCtrl[i].Y);
                    }

                    // The main control polygon has four points per side, for both hub and shroud.
                    List<float> HubCtrlX = new List<float>();
                    List<float> HubCtrlY = new List<float>();
                    List<float> ShrCtrlX = new List<float>();
                    List<float> ShrCtrlY = new List<float>();
                    for (int i = 0; i < 4; i++)
                    {
                        HubCtrlX.Add(turb.Geom.HubCtrl[i].X);
                        HubCtrlY.Add(turb.Geom.HubCtrl[i].Y);
                        ShrCtrlX.Add(turb.Geom.ShrCtrl[i].X);
                        ShrCtrlY.Add(turb.Geom.ShrCtrl[i].Y);
                    }

                    // The outlet control polygon also has four points per side.
                    List<float> HubOutCtrlX = new List<float>();
                    List<float> HubOutCtrlY = new List<float>();
                    List<float> ShrOutCtrlX = new List<float>();
                    List<float> ShrOutCtrlY = new List<float>();
                    for (int i = 0; i < 4; i++)
                    {
                        HubOutCtrlX.Add(turb.Geom.HubOutCtrl[i].X);
                        HubOutCtrlY.Add(turb.Geom.HubOutCtrl[i].Y);
                        ShrOutCtrlX.Add(turb.Geom.ShrOutCtrl[i].X);
                        ShrOutCtrlY.Add(turb.Geom.ShrOutCtrl[i].Y);
                    }

                    // Only the first span section (index 0, taken as hub) and the last (index
                    // nSpan - 1, taken as shroud) are exported, each with five beta and theta
                    // values.
                    List<float> HubBeta = new List<float>();
                    List<float> HubTheta = new List<float>();
                    List<float> ShrBeta = new List<float>();
                    List<float> ShrTheta = new List<float>();
                    for (int i = 0; i < 5; i++)
                    {
                        HubBeta.Add(turb.Geom.SpanAngCurve[0].Beta[i]);
                        HubTheta.Add(turb.Geom.SpanAngCurve[0].Theta[i]);
                        ShrBeta.Add(turb.Geom.SpanAngCurve[nSpan - 1].Beta[i]);
                        ShrTheta.Add(turb.Geom.SpanAngCurve[nSpan - 1].Theta[i]);
                    }

                    // Hub and shroud impeller thickness are scalars. They feed both the output
                    // properties and the thickness splines in the Model branch.
                    Single HubImpThk = turb.Geom.HubImpThk;
                    Single ShrImpThk = turb.Geom.ShrImpThk;

                    // NaN results are not dropped. Each one is overwritten with this sentinel so
                    // that a number is still written, and nans records that at least one
                    // replacement happened.
                    bool nans = false;
                    float error = -999999.0f;
                    // An array of pointers to the result locals lets one loop test and overwrite
                    // each variable in place. This is why the method is unsafe, and it works only
                    // because these are local variables.
                    float*[] floats = {
                        &Mach2, &MachRel2,
                        &U2, &V2, &W2, &Vw2, &Vr2, &Alpha2, &Beta2,
                    };
                    for (int k = 0; k < floats.Length; k++)
                    {
                        // The flag only moves from false to true, never back. After all the
                        // groups, nans is true if any single value was NaN.
                        nans = float.IsNaN(*floats[k]) ? true : nans;
                        *floats[k] = float.IsNaN(*floats[k]) ? error : *floats[k];
                    }
                    // The same pointer array variable is reassigned for each group of values. The
                    // loop body is the same each time; only the set of addressed locals changes.
                    floats = new float*[] { &Mach3rms, &Mach3shroud,
                        &U3shroud, &V3rms, &W3shroud, &Vw3rms, &Vax3rms, &Alpha3, &Beta3Shroud
                        };
                    for (int k = 0; k < floats.Length; k++)
                    {
                        nans = float.IsNaN(*floats[k]) ? true : nans;
                        *floats[k] = float.IsNaN(*floats[k]) ? error : *floats[k];
                    }
                    floats = new float*[] {
                        &D2, &TipWidth, &D3hub, &D3shroud,
                        &D3rms, &Beta3rms, &Beta3Hub, &ImpellerLength
                        };
                    for (int k = 0; k < floats.Length; k++)
                    {
                        nans = float.IsNaN(*floats[k]) ? true : nans;
                        *floats[k] = float.IsNaN(*floats[k]) ? error : *floats[k];
                    }
                    floats = new float*[] {
                        &Cp, &Gamma, &RelVelRatio, &VelRatio1,
                        &ExpRatioTs, &OvrchkRatio, &MrootToverp,
                        &Power, &Reaction, &VelRatio2, &Loading, &Ns,
                        &T2, &P2, &P02, &T3rms, &T03, &P3rms, &P03,
                        &EtaStageTT, &EtaStageTS, &EtaImpTT, &EtaImpTS,
                        &FricLoss, &LoadLoss, &ClearLoss, &IncLoss,
                        &ExitLoss, &TotalLoss };
                    for (int k = 0; k < floats.Length; k++)
                    {
                        nans = float.IsNaN(*floats[k]) ? true : nans;
                        *floats[k] = float.IsNaN(*floats[k]) ? error : *floats[k];
                    }
                    floats = new float*[] {&NozChkRatio, &NozExitD,
                       &NozVlessRatio, &NozThtArea};
                    for (int k = 0; k < floats.Length; k++)
                    {
                        nans = float.IsNaN(*floats[k]) ? true : nans;
                        *floats[k] = float.IsNaN(*floats[k]) ? error : *floats[k];
                    }
                    // The list groups are handled by index instead of by pointer. Assigning
                    // flts[j] changes the list object itself, which is the same list later written
                    // to the properties.
                    List<float>[] floatslists = { HubX, HubY, ShrX, ShrY };
                    foreach (List<float> flts in floatslists)
                    {
                        // The inner bound is the count of the first list in the group. All four
                        // lists in each group were filled by the same loop, so they have equal
                        // length.
                        for (int j = 0; j < floatslists[0].Count; j++)
                        {
                            nans = float.IsNaN(flts[j]) ? true : nans;
                            flts[j] = float.IsNaN(flts[j]) ? error : flts[j];
                        }
                    }
                    List<float>[] floatslists2 = { HubInCtrlX, HubInCtrlY, ShrInCtrlX, ShrInCtrlY };
                    foreach (List<float> flts in floatslists2)
                    {
                        for (int j = 0; j < floatslists2[0].Count; j++)
                        {
                            nans = float.IsNaN(flts[j]) ? true : nans;
                            flts[j] = float.IsNaN(flts[j]) ? error : flts[j];
                        }
                    }
                    List<float>[] floatslists3 = { HubCtrlX, HubCtrlY, ShrCtrlX, ShrCtrlY };
                    foreach (List<float> flts in floatslists3)
                    {
                        for (int j = 0; j < floatslists3[0].Count; j++)
                        {
                            nans = float.IsNaN(flts[j]) ? true : nans;
                            flts[j] = float.IsNaN(flts[j]) ? error : flts[j];
                        }
                    }
                    List<float>[] floatslists4 = { HubOutCtrlX, HubOutCtrlY, ShrOutCtrlX, ShrOutCtrlY };
                    foreach (List<float> flts in floatslists4)
                    {
                        for (int j = 0; j < floatslists4[0].Count; j++)
                        {
                            nans = float.IsNaN(flts[j]) ? true : nans;
                            flts[j] = float.IsNaN(flts[j]) ? error : flts[j];
                        }
                    }
                    List<float>[] floatslists5 = { HubBeta, HubTheta, ShrBeta, ShrTheta };
                    foreach (List<float> flts in floatslists5)
                    {
                        for (int j = 0; j < floatslists5[0].Count; j++)
                        {
                            nans = float.IsNaN(flts[j]) ? true : nans;
                            flts[j] = float.IsNaN(flts[j]) ? error : flts[j];
                        }
                    }
                    // The two thickness scalars are not in any pointer group, so they get the same
                    // NaN test and replacement written out directly.
                    nans = float.IsNaN(HubImpThk) ? true : nans;
                    HubImpThk = float.IsNaN(HubImpThk) ? error : HubImpThk;
                    nans = float.IsNaN(ShrImpThk) ? true : nans;
                    ShrImpThk = float.IsNaN(ShrImpThk) ? error : ShrImpThk;

                    // All display properties are written under one write lock. A reader therefore
                    // sees either none or all of this batch.
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        // show results in output
                        if (SIunits)
                        {
                            // Velocities from the calculation are in metres per second. With
                            // SIunits set they are stored unchanged.
                            context.Project.SetProperty(GetDataReference(), "U2", new Quantity(U2, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "V2", new Quantity(V2, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "W2", new Quantity(W2, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vw2", new Quantity(Vw2, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vr2", new Quantity(Vr2, "m s^-1"));
                        }
                        else
                        {
                            // Without SIunits the same metre-per-second values are converted to
                            // feet per second before they are stored.
                            context.Project.SetProperty(GetDataReference(), "U2", new Quantity(U2, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "V2", new Quantity(V2, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "W2", new Quantity(W2, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vw2", new Quantity(Vw2, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vr2", new Quantity(Vr2, "m s^-1").ConvertUnit("ft s^-1"));
                        }
                        // Mach numbers are stored as plain floats without a unit, while angles are
                        // wrapped as degree quantities.
                        context.Project.SetProperty(GetDataReference(), "Mach2", Mach2);
                        context.Project.SetProperty(GetDataReference(), "MachRel2", MachRel2);
                        context.Project.SetProperty(GetDataReference(), "Alpha2", new Quantity(Alpha2, "degree"));
                        context.Project.SetProperty(GetDataReference(), "Beta2", new Quantity(Beta2, "degree"));
                        if (SIunits)
                        {
                            context.Project.SetProperty(GetDataReference(), "U3shroud", new Quantity(U3shroud, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "V3rms", new Quantity(V3rms, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "W3shroud", new Quantity(W3shroud, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vw3rms", new Quantity(Vw3rms, "m s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vax3rms", new Quantity(Vax3rms, "m s^-1"));
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "U3shroud", new Quantity(U3shroud, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "V3rms", new Quantity(V3rms, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "W3shroud", new Quantity(W3shroud, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vw3rms", new Quantity(Vw3rms, "m s^-1").ConvertUnit("ft s^-1"));
                            context.Project.SetProperty(GetDataReference(), "Vax3rms", new Quantity(Vax3rms, "m s^-1").ConvertUnit("ft s^-1"));
                        }
                        context.Project.SetProperty(GetDataReference(), "Mach3rms", Mach3rms);
                        context.Project.SetProperty(GetDataReference(), "MachRel3shroud", Mach3shroud);
                        context.Project.SetProperty(GetDataReference(), "Alpha3", new Quantity(Alpha3, "degree"));
                        context.Project.SetProperty(GetDataReference(), "Beta3shroud", new Quantity(Beta3Shroud, "degree"));
                        if (SIunits)
                        {
                            // A radius is doubled into a diameter and shown in millimetres. For
                            // example, R2 = 0.05 m gives 0.1 m, stored as 100 mm; in the else
                            // branch the same value is shown in inches.
                            context.Project.SetProperty(GetDataReference(), "D2", new Quantity(2.0f * D2, "m").ConvertUnit("mm"));
                            context.Project.SetProperty(GetDataReference(), "TipWidth", new Quantity(TipWidth, "m").ConvertUnit("mm"));
                            context.Project.SetProperty(GetDataReference(), "D3hub", new Quantity(2.0f * D3hub, "m").ConvertUnit("mm"));
                            context.Project.SetProperty(GetDataReference(), "D3shroud", new Quantity(2.0f * D3shroud, "m").ConvertUnit("mm"));
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "D2", new Quantity(2.0f * D2, "m").ConvertUnit("in"));
                            context.Project.SetProperty(GetDataReference(), "TipWidth", new Quantity(TipWidth, "m").ConvertUnit("in"));
                            context.Project.SetProperty(GetDataReference(), "D3hub", new Quantity(2.0f * D3hub, "m").ConvertUnit("in"));
                            context.Project.SetProperty(GetDataReference(), "D3shroud", new Quantity(2.0f * D3shroud, "m").ConvertUnit("in"));
                        }
                        // A ratio of two radii equals the ratio of the matching diameters, so no
                        // doubling is needed here. For example, 0.05 / 0.03 gives about 1.667.
                        context.Project.SetProperty(GetDataReference(), "DiameterRatio", D2 / D3rms);
                        context.Project.SetProperty(GetDataReference(), "Beta3", new Quantity(Beta3rms, "degree"));
                        context.Project.SetProperty(GetDataReference(), "Beta3hub", new Quantity(Beta3Hub, "degree"));
                        // Impeller length and clearance ratio are written as plain numbers in both
                        // unit modes.
                        context.Project.SetProperty(GetDataReference(), "ImpellerLength", ImpellerLength);
                        context.Project.SetProperty(GetDataReference(), "ClearRatio", ClearRatio);
                        if (SIunits)
                        {
                            // In SI mode thermodynamic outputs keep their calculation units: J
                            // kg^-1 K^-1, W, K and Pa.
                            context.Project.SetProperty(GetDataReference(), "CpMean", new Quantity(Cp, "J kg^-1 K^-1"));
                            context.Project.SetProperty(GetDataReference(), "Power", new Quantity(Power, "W"));
                            context.Project.SetProperty(GetDataReference(), "T2", new Quantity(T2, "K"));
                            context.Project.SetProperty(GetDataReference(), "T02", new Quantity(T02, "K"));
                            context.Project.SetProperty(GetDataReference(), "P2", new Quantity(P2, "Pa"));
                            context.Project.SetProperty(GetDataReference(), "P02", new Quantity(P02, "Pa"));
                            context.Project.SetProperty(GetDataReference(), "T3", new Quantity(T3rms, "K"));
                            context.Project.SetProperty(GetDataReference(), "T03", new Quantity(T03, "K"));
                            context.Project.SetProperty(GetDataReference(), "P3", new Quantity(P3rms, "Pa"));
                            context.Project.SetProperty(GetDataReference(), "P03", new Quantity(P03, "Pa"));
                        }
                        else
                        {
                            // In imperial mode Cp becomes BTU per lb per F, power becomes HP,
                            // temperatures become F and pressures become psi.
                            context.Project.SetProperty(GetDataReference(), "CpMean", new Quantity(Cp, "J kg^-1 K^-1").ConvertUnit("BTU lb^-1 F^-1"));
                            context.Project.SetProperty(GetDataReference(), "Power", new Quantity(Power, "W").ConvertUnit("HP"));
                            context.Project.SetProperty(GetDataReference(), "T2", new Quantity(T2, "K").ConvertUnit("F"));
                            context.Project.SetProperty(GetDataReference(), "T02", new Quantity(T02, "K").ConvertUnit("F"));
                            context.Project.SetProperty(GetDataReference(), "P2", new Quantity(P2, "Pa").ConvertUnit("psi"));
                            context.Project.SetProperty(GetDataReference(), "P02", new Quantity(P02, "Pa").ConvertUnit("psi"));
                            context.Project.SetProperty(GetDataReference(), "T3", new Quantity(T3rms, "K").ConvertUnit("F"));
                            context.Project.SetProperty(GetDataReference(), "T03", new Quantity(T03, "K").ConvertUnit("F"));
                            context.Project.SetProperty(GetDataReference(), "P3", new Quantity(P3rms, "Pa").ConvertUnit("psi"));
                            context.Project.SetProperty(GetDataReference(), "P03", new Quantity(P03, "Pa").ConvertUnit("psi"));
                        }
                        // Dimensionless results are stored as raw floats in both unit modes.
                        context.Project.SetProperty(GetDataReference(), "GammaMean", Gamma);
                        context.Project.SetProperty(GetDataReference(), "RelVelRatShroud", RelVelRatio);
                        context.Project.SetProperty(GetDataReference(), "VelRatio1", VelRatio1);
                        context.Project.SetProperty(GetDataReference(), "ExpRatioTs", ExpRatioTs);
                        context.Project.SetProperty(GetDataReference(), "OvrChkRatio", OvrchkRatio);
                        context.Project.SetProperty(GetDataReference(), "MrootToverP", MrootToverp);
                        context.Project.SetProperty(GetDataReference(), "Reaction", Reaction);
                        context.Project.SetProperty(GetDataReference(), "VelRatio2", VelRatio2);
                        context.Project.SetProperty(GetDataReference(), "Loading", Loading);
                        context.Project.SetProperty(GetDataReference(), "Ns", Ns);
                        context.Project.SetProperty(GetDataReference(), "EtaStageTT", EtaStageTT);
                        context.Project.SetProperty(GetDataReference(), "EtaStageTS", EtaStageTS);
                        context.Project.SetProperty(GetDataReference(), "EtaImpTT", EtaImpTT);
                        context.Project.SetProperty(GetDataReference(), "EtaImpTS", EtaImpTS);
                        context.Project.SetProperty(GetDataReference(), "FricLoss", FricLoss);
                        context.Project.SetProperty(GetDataReference(), "LoadLoss", LoadLoss);
                        context.Project.SetProperty(GetDataReference(), "ClearLoss", ClearLoss);
                        context.Project.SetProperty(GetDataReference(), "IncLoss", IncLoss);
                        context.Project.SetProperty(GetDataReference(), "ExitLoss", ExitLoss);
                        context.Project.SetProperty(GetDataReference(), "TotalLoss", TotalLoss);
                        context.Project.SetProperty(GetDataReference(), "NozChkRatio", NozChkRatio);
                        if (SIunits)
                        {
                            // Nozzle lengths are shown in mm or in, and the throat area in mm^2 or
                            // in^2. NozVlessRatio is converted as a length in the same way as the
                            // exit diameter.
                            context.Project.SetProperty(GetDataReference(), "NozExitDiameter", new Quantity(NozExitD, "m").ConvertUnit("mm"));
                            context.Project.SetProperty(GetDataReference(), "NozVlessRatio", new Quantity(NozVlessRatio, "m").ConvertUnit("mm"));
                            context.Project.SetProperty(GetDataReference(), "NozThtArea", new Quantity(NozThtArea, "m^2").ConvertUnit("mm^2"));
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "NozExitDiameter", new Quantity(NozExitD, "m").ConvertUnit("in"));
                            context.Project.SetProperty(GetDataReference(), "NozVlessRatio", new Quantity(NozVlessRatio, "m").ConvertUnit("in"));
                            context.Project.SetProperty(GetDataReference(), "NozThtArea", new Quantity(NozThtArea, "m^2").ConvertUnit("in^2"));
                        }
                        // Curve coordinates are always stored as metre quantities, whatever the
                        // SIunits setting. MakeListOfQuantities receives the NaN-checked lists.
                        context.Project.SetProperty(GetDataReference(), "HubX", MakeListOfQuantities(HubX, "m"));
                        context.Project.SetProperty(GetDataReference(), "HubY", MakeListOfQuantities(HubY, "m"));
                        context.Project.SetProperty(GetDataReference(), "ShrX", MakeListOfQuantities(ShrX, "m"));
                        context.Project.SetProperty(GetDataReference(), "ShrY", MakeListOfQuantities(ShrY, "m"));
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
                        // The blade angle lists are stored as raw float lists, with no unit
                        // attached.
                        context.Project.SetProperty(GetDataReference(), "HubBeta", HubBeta);
                        context.Project.SetProperty(GetDataReference(), "HubTheta", HubTheta);
                        context.Project.SetProperty(GetDataReference(), "ShrBeta", ShrBeta);
                        context.Project.SetProperty(GetDataReference(), "ShrTheta", ShrTheta);
                        // Thickness scalars are stored in metres in both modes.
                        context.Project.SetProperty(GetDataReference(), "HubImpThk", new Quantity(HubImpThk, "m"));
                        context.Project.SetProperty(GetDataReference(), "ShrImpThk", new Quantity(ShrImpThk, "m"));
                    }

                    // If we're using solid model
                    if (SpanwiseDistributionOption == VistaRTDOptionTypes.SpanwiseDistributionType.Model)
                    {
                        // spanwise distribution will be determined by long chord control points
                        // Create the meridional grid arrays on the hub and shroud curves

                        // start with basic stuff
                        PointF[] h_pts = turb.Geom.Hub;
                        // In this branch Y of each hub and shroud point is treated as radius and X
                        // as axial position. This matches the r and z columns written to the
                        // geometry text below.
                        PointF[] s_pts = turb.Geom.Shr;
                        // There is one angle curve and one meridional curve per span section. Both
                        // are indexed 0 to nSpan - 1, from hub to shroud.
                        adef[] adefs = turb.Geom.SpanAngCurve;    // angle curves
                        mdef[] mdefs = turb.Geom.SpanMerCurve;    // meridional curves
                        float isoLen = turb.Geom.H2;
                        // nMstn is the number of stations per span section along the bladed part.
                        // It starts at 14 and may be raised below.
                        int nMstn = 14;       // number of m-tstn stations in a spanwise section
                        // deltaM is the mean of the hub and shroud meridional lengths, divided
                        // into nMstn - 1 steps. Hub 0.04 m and shroud 0.06 m give 0.1 / 26, about
                        // 0.00385 m.
                        float deltaM = (mdefs[0].Length + mdefs[nSpan - 1].Length) / (2.0f * (nMstn - 1));

                        // The spacing is capped at half of H2. With H2 = 0.005 m the cap is 0.0025
                        // m, so the 0.00385 m step from the example above is reduced to 0.0025 m.
                        if (deltaM > isoLen / 2.0f)
                        {
                            deltaM = isoLen / 2.0f;
                            // Stations are recounted for the smaller step, rounding to the nearest
                            // integer. For the example, 0.1 / 0.005 = 20, plus 0.5 gives 20 after
                            // truncation, plus 1 gives nMstn = 21.
                            nMstn = (int)((mdefs[0].Length + mdefs[nSpan - 1].Length) / (2.0f * deltaM) + 0.5f) + 1;
                        }

                        // The inlet isocurve count is H2 divided by the step, rounded to the
                        // nearest integer. With 0.005 / 0.0025 this gives 2 inlet stations.
                        int nInlLe = (int)(isoLen / deltaM + 0.5f);
                        // The outlet isocurve count is the Y gap between shroud point 6 and hub
                        // point 6 divided by the step, rounded. A 0.0075 m gap with a 0.0025 m
                        // step gives 3.
                        int nOulTe = (int)((s_pts[6].Y - h_pts[6].Y) / deltaM + 0.5f);

                        // points[i][j] is station j on span section i, placed evenly along that
                        // section's meridional curve.
                        List<List<PointF>> points = new List<List<PointF>>();

                        // coordinates of impeller leading "edge" isocurve
                        for (int i = 0; i < nSpan; i++)
                        {
                            points.Add(new List<PointF>(mdefs[i].GetPtsOnCurve(nMstn)));
                        }

                        // meridional coordinates of impeller leading "edge" isocurve
                        List<List<float>> Mps = new List<List<float>>();
                        // Mps holds the meridional position of each station. It is used to look up
                        // theta and beta on the matching angle curve.
                        for (int i = 0; i < nSpan; i++)
                        {
                            Mps.Add(new List<float>(mdefs[i].GetMpsOnCurve(nMstn)));
                        }

                        //coordinates of inlet isocurve
                        List<PointF> iPoints1 = new List<PointF>();
                        // The inlet grid is first built along hub and shroud separately, then
                        // blended across the span.
                        List<PointF> iPoints2 = new List<PointF>();
                        List<List<PointF>> iPoints = new List<List<PointF>>();
                        // The inlet lines go from point 0 toward point 1 with fraction i / nInlLe.
                        // This runs from 0 up to (nInlLe - 1) / nInlLe, so point 1 itself is not
                        // included.
                        for (int i = 0; i < nInlLe; i++)
                        {
                            // Each coordinate is a linear blend: fraction t of point 1 plus 1 - t
                            // of point 0. With nInlLe = 2 this gives point 0 and the midpoint.
                            iPoints1.Add(new PointF((float)i / (float)nInlLe *
                                h_pts[1].X + (1.0f - (float)i / (float)nInlLe) * h_pts[0].X, (float)i / (float)nInlLe *
                                h_pts[1].Y + (1.0f - (float)i / (float)nInlLe) * h_pts[0].Y));
                            iPoints2.Add(new PointF((float)i / (float)nInlLe *
                                s_pts[1].X + (1.0f - (float)i / (float)nInlLe) * s_pts[0].X, (float)i / (float)nInlLe *
                                s_pts[1].Y + (1.0f - (float)i / (float)nInlLe) * s_pts[0].Y));
                        }
                        // Each span row blends the hub and shroud point with weight i / (nSpan -
                        // 1). For nSpan = 5 the weights are 0, 0.25, 0.5, 0.75 and 1, so row 0 is
                        // hub and the last row is shroud.
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<PointF> spanRow = new List<PointF>();
                            for (int j = 0; j < nInlLe; j++)
                            {
                                spanRow.Add(new PointF((1.0f - (float)i / ((float)nSpan - 1.0f)) * iPoints1[j].X + ((float)i /
                                    ((float)nSpan - 1.0f)) * iPoints2[j].X,
                                    (1.0f - (float)i / ((float)nSpan - 1.0f)) * iPoints1[j].Y + ((float)i / ((float)nSpan - 1.0f)) * iPoints2[j].Y));
                            }
                            iPoints.Add(spanRow);
                        }

                        // coordinates of outlet isocurve
                        List<PointF> oPoints1 = new List<PointF>();
                        List<PointF> oPoints2 = new List<PointF>();
                        List<List<PointF>> oPoints = new List<List<PointF>>();
                        // Outlet lines go from point 5 to point 6 using (i + 1) / nOulTe. Point 5
                        // is skipped and point 6 is reached on the last step; with nOulTe = 3 the
                        // fractions are 1/3, 2/3 and 1.
                        for (int i = 0; i < nOulTe; i++)
                        {
                            oPoints1.Add(new PointF((float)(i + 1) / (float)nOulTe *
                                h_pts[6].X + (1.0f - (float)(i + 1) / (float)nOulTe) * h_pts[5].X, (float)(i + 1) / (float)nOulTe *
                                h_pts[6].Y + (1.0f - (float)(i + 1) / (float)nOulTe) * h_pts[5].Y));
                            oPoints2.Add(new PointF((float)(i + 1) / (float)nOulTe *
                                s_pts[6].X + (1.0f - (float)(i + 1) / (float)nOulTe) * s_pts[5].X, (float)(i + 1) / (float)nOulTe *
                                s_pts[6].Y + (1.0f - (float)(i + 1) / (float)nOulTe) * s_pts[5].Y));
                        }
                        // Spanwise blending is done as for the inlet, giving nSpan rows of nOulTe
                        // points each.
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<PointF> spanRow = new List<PointF>();
                            for (int j = 0; j < nOulTe; j++)
                            {
                                spanRow.Add(new PointF((1.0f - (float)i / ((float)nSpan - 1.0f)) * oPoints1[j].X + ((float)i /
                                    ((float)nSpan - 1.0f)) * oPoints2[j].X,
                                    (1.0f - (float)i / ((float)nSpan - 1.0f)) * oPoints1[j].Y + ((float)i / ((float)nSpan - 1.0f)) * oPoints2[j].Y));
                            }
                            oPoints.Add(spanRow);
                        }

                        // compute Theta coordinates (i.e. at each point on the isocurves, go back to the corresponging mortestn 
                        // and get the theta value)
                        List<List<float>> thetapts = new List<List<float>>();
                        // Theta at each station is read from the angle curve of its span section,
                        // using the meridional positions in Mps. Entries line up with
                        // points[i][j].
                        for (int i = 0; i < nSpan; i++)
                        {
                            thetapts.Add(new List<float>(adefs[i].GetThetasAtMps(Mps[i].ToArray())));
                        }

                        // compute impeller leading "edge" angle at each spanwise mtstn
                        // Note: the angle is associated with either points or isocurves
                        // The impeller leading & trailing "edge" and the trailing "edge" are associated with isocurves 
                        List<float> impLEang = new List<float>();
                        // For every station, a lean angle is computed from the hub and shroud ends
                        // only. The result is one value per station that is shared by all span
                        // sections.
                        for (int i = 0; i < nMstn; i++)
                        {
                            // Half of the shroud-minus-hub theta difference, in degrees. It is
                            // converted to radians with PI / 180 inside the trigonometric calls
                            // below.
                            float subtendAngle = 0.5f * (thetapts[nSpan - 1][i] - thetapts[0][i]);
                            float z1 = points[0][i].Y;
                            float z2 = points[nSpan - 1][i].Y;
                            float r1 = points[0][i].X;
                            float r2 = points[nSpan - 1][i].X;

                            // The chord is the straight distance between hub and shroud station
                            // points in the plane, taken as the square root of the summed squared
                            // differences.
                            float chord = (z2 - z1) * (z2 - z1) + (r2 - r1) * (r2 - r1);
                            chord = (float)Math.Pow((double)chord, 0.5);

                            // The denominator is the square root of chord squared plus 4 times z2
                            // times z1 times sin squared of the half angle, using the variable
                            // names z and r as assigned above.
                            float tanBeta_denominator = chord * chord + 4.0f * z2 * z1 *
                                (float)Math.Pow(Math.Sin((Math.PI / 180.0f) * subtendAngle), 2.0);
                            tanBeta_denominator = (float)Math.Pow((double)tanBeta_denominator, 0.5);

                            // The numerator is the square root of (z2 - z1)^2 times cos squared
                            // plus (r2 - r1)^2, then scaled by 2 times z2 times sin of the half
                            // angle.
                            float tanBeta_numerator = (float)Math.Pow(Math.Cos((Math.PI / 180.0f) * subtendAngle), 2.0);
                            tanBeta_numerator = (z2 - z1) * (z2 - z1) * tanBeta_numerator + (r2 - r1) * (r2 - r1);
                            tanBeta_numerator = (float)Math.Pow((double)tanBeta_numerator, 0.5);
                            tanBeta_numerator = 2.0f * z2 * (float)Math.Sin((Math.PI / 180.0f) * subtendAngle) * tanBeta_numerator;

                            // impeller LE lean angle, in degrees
                            tanBeta_numerator /= chord * tanBeta_denominator;
                            // The ratio is turned into an angle with arcsine and converted to
                            // degrees. If the ratio falls outside -1 to 1, Math.Asin returns NaN
                            // for that station.
                            tanBeta_numerator = (float)((180.0f / Math.PI) * Math.Asin((double)tanBeta_numerator));

                            impLEang.Add(tanBeta_numerator);
                        }

                        // compute theta-dependent stagger angles at each mortestn
                        List<List<float>> bc = new List<List<float>>();         // stagger angle in MDSC coord system
                        // bc holds the beta (stagger) angle in degrees at each station, read from
                        // each span section's angle curve at the same meridional positions.
                        for (int i = 0; i < nSpan; i++)
                        {
                            bc.Add(new List<float>(adefs[i].GetBetasAtMps(Mps[i].ToArray())));
                        }

                        // Compute isocurve stagger angles
                        spline b_ell = new spline(new List<PointF> { new PointF(0.0f, 0.7f * HubImpThk), new PointF(0.3f, HubImpThk), new PointF(1.0f, HubImpThk) }.ToArray(), nMstn);
                        // The shroud thickness spline is flat at ShrImpThk through all three
                        // control points.
                        spline s_ell = new spline(new List<PointF> { new PointF(0.0f, ShrImpThk), new PointF(0.3f, ShrImpThk), new PointF(1.0f, ShrImpThk) }.ToArray(), nMstn);
                        List<List<float>> isoElls = new List<List<float>>();
                        // The thickness at each station is blended from hub to shroud with the
                        // same i / (nSpan - 1) weight used for the grid rows.
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<float> spanRow = new List<float>();
                            for (int j = 0; j < nMstn; j++)
                            {
                                spanRow.Add(((1.0f - (float)i / ((float)nSpan - 1.0f)) * b_ell.SplPts[j].Y) +
                                    ((float)i / ((float)nSpan - 1.0f)) * s_ell.SplPts[j].Y);
                            }
                            isoElls.Add(spanRow);
                        }

                        List<List<float>> isoBetas = new List<List<float>>();
                        // Each thickness is divided by the cosine of the stagger angle and the
                        // cosine of the lean angle at that station. The result is written as
                        // thu_qo.
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<float> spanRow = new List<float>();
                            for (int j = 0; j < nMstn; j++)
                            {
                                // Both angles are in degrees and are converted before the cosine.
                                // For example, with bc = 60 and lean = 0 the thickness is doubled.
                                spanRow.Add(isoElls[i][j] / (float)(Math.Cos((Math.PI / 180.0f) * bc[i][j]) * Math.Cos((Math.PI / 180.0f) * impLEang[j])));
                            }
                            isoBetas.Add(spanRow);
                        }

                        // Compute "isocurve" angles.
                        List<List<float>> isoAngs = new List<List<float>>();
                        // isoAngs holds the angle of each span section's meridional curve at every
                        // station.
                        for (int i = 0; i < nSpan; i++)
                        {
                            isoAngs.Add(new List<float>(mdefs[i].GetAnglesOnCurve(nMstn)));
                        }

                        // angle of the straight hub-to-shroud line at each mtstn
                        List<float> isoLineAngs = new List<float>();
                        // For each station, Atan2 of the Y and X differences between the shroud
                        // point and the hub point gives the angle of the straight line joining
                        // them, in degrees.
                        for (int i = 0; i < nMstn; i++)
                        {
                            isoLineAngs.Add((float)((180.0f / Math.PI) * Math.Atan2(points[nSpan - 1][i].Y - points[0][i].Y,
                                (double)(points[nSpan - 1][i].X - points[0][i].X))));
                        }

                        // compute blade angles (i.e. the orientation of the blade) at the span locations defined by the MDSCs
                        List<List<float>> iwvang = new List<List<float>>();      // alpha1
                        // bladeAngle is a scratch value that is reused for every entry of both
                        // angle tables.
                        float bladeAngle = 0.0f;
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<float> spanRow = new List<float>();
                            for (int j = 0; j < nMstn; j++)
                            {
                                // The first angle uses tan(bc) times cos of the line angle, minus
                                // tan(lean) times sin of the curve angle. The next step divides by
                                // cos of their sum before the arctangent.
                                bladeAngle = (float)(Math.Tan((Math.PI / 180.0f) * bc[i][j]) * Math.Cos((Math.PI / 180.0f) * isoLineAngs[j]) -
                                    Math.Tan((Math.PI / 180.0f) * impLEang[j]) * Math.Sin((Math.PI / 180.0f) * isoAngs[i][j]));
                                // Arctangent is converted back to degrees. These values fill the
                                // gamma_r_qo column of the blade stations.
                                bladeAngle = (float)((180.0f / Math.PI) * Math.Atan((double)bladeAngle / Math.Cos((Math.PI / 180.0f) * (isoAngs[i][j] + isoLineAngs[j]))));
                                spanRow.Add(bladeAngle);
                            }
                            iwvang.Add(spanRow);
                        }

                        // The second angle table swaps the roles of the two terms: tan(lean) times
                        // cos of the curve angle, minus tan(bc) times sin of the line angle. It
                        // fills gamma_z_qo.
                        List<List<float>> oLeanAngs = new List<List<float>>();      // alpha2
                        bladeAngle = 0.0f;
                        for (int i = 0; i < nSpan; i++)
                        {
                            List<float> spanRow = new List<float>();
                            for (int j = 0; j < nMstn; j++)
                            {
                                bladeAngle = (float)(Math.Tan((Math.PI / 180.0f) * impLEang[j]) * Math.Cos((Math.PI / 180.0f) * isoAngs[i][j]) -
                                    Math.Tan((Math.PI / 180.0f) * bc[i][j]) * Math.Sin((Math.PI / 180.0f) * isoLineAngs[j]));
                                bladeAngle = (float)((180.0f / Math.PI) * Math.Atan((double)bladeAngle / Math.Cos((Math.PI / 180.0f) * (isoAngs[i][j] + isoLineAngs[j]))));
                                spanRow.Add(bladeAngle);
                            }
                            oLeanAngs.Add(spanRow);
                        }

                        // The path is used only to name the geometry in the header text. The text
                        // itself is stored as a property, not written to a file in this method.
                        string filePath = null;
                        char backslash = Path.DirectorySeparatorChar;
                        string geoFilePath = null;

                        // A read lock is enough here, because the add-in directory is only
                        // queried.
                        using (context.ContainerReadLock(this.Container.ContainerReference))
                        {
                            filePath = context.Project.FileManager.GetActiveAddinDirectoryPath(this.GetSystemID(context), "TS");
                        }
                        // The path is the add-in directory for "TS" plus the platform separator
                        // plus "Blade.geo".
                        geoFilePath = filePath + backslash + @"Blade.geo";

                        // The text has five labelled sections: identifiers, q-o count and scale,
                        // q-o end points, per-span q-o geometry, and additional data. Each section
                        // ends with a blank line.
                        StringBuilder sb = new StringBuilder();
                        // The en-US culture fixes the decimal point for the numeric fields. Header
                        // labels and the timestamp are formatted without it.
                        var culture = new System.Globalization.CultureInfo("en-US");
                        sb.AppendLine("Line 1: Identifiers for this geometry (max 72 characters/line)");
                        // Only the file name after the last separator is written, so the header
                        // shows "Blade.geo".
                        sb.AppendLine(geoFilePath.Substring(geoFilePath.LastIndexOf(backslash) + 1));
                        // The "F" specifier writes the full date and time pattern of the current
                        // culture.
                        sb.AppendLine(string.Format("{0:F}", DateTime.Now));
                        // The creator line includes TSBaseAddin.Release right after the tool name.
                        sb.AppendLine("Created by Vista Radial Turbine Design" + TSBaseAddin.Release + ", Northwind Turbo Works");
                        sb.AppendLine();

                        sb.AppendLine("Line 2: Number of quasi-orthogonal lines and scale");
                        sb.AppendLine(string.Format("{0,5}", "n_qo") + string.Format("{0,8}", "scale"));
                        // The number of quasi-orthogonals is inlet + blade + outlet stations. With
                        // 2, 14 and 3 this is 19, right-aligned in five columns, and the scale
                        // field is always 0.001.
                        sb.AppendLine(string.Format(culture, "{0,5:0}", nInlLe + nMstn + nOulTe) +
                            string.Format(culture, "{0,8}", "0.001")
                            );

                        sb.AppendLine();

                        sb.AppendLine("Line 3: Definition of quasi-orthogonal types and end points (n_qo lines)");
                        // The column headers are padded to the same widths as the data rows below:
                        // 3, then four fields of 12, then five fields of 10.
                        sb.AppendLine(string.Format("{0,3}", "i") + string.Format("{0,12}", "r_hub") +
                            string.Format("{0,12}", "r_shr") + string.Format("{0,12}", "z_hub") + string.Format("{0,12}", "z_shr") +
                            string.Format("{0,10}", "n_blade") + string.Format("{0,10}", "n_curve") + string.Format("{0,10}", "i_type") +
                            string.Format("{0,10}", "i_blade") + string.Format("{0,10}", "i_spool")
                            );

                        // Inlet q-o lines are numbered from 1. Their hub and shroud end points
                        // come from the first and last span rows.
                        for (int i = 0; i < nInlLe; i++)
                        {
                            // Y goes into the r columns and X into the z columns, both multiplied
                            // by 1000. The trailing fields are the string literals "0" and "1" and
                            // nSpan; the "0" format has no effect on string arguments.
                            sb.AppendLine(string.Format(culture, "{0,3:0}", i + 1) + string.Format(culture, "{0,12:0.000000}", iPoints[0][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", iPoints[nSpan - 1][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", iPoints[0][i].X * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", iPoints[nSpan - 1][i].X * 1000.0f) +
                                string.Format(culture, "{0,10:0}", "0") + string.Format(culture, "{0,10:0}", nSpan) +
                                string.Format(culture, "{0,10:0}", "1") + string.Format(culture, "{0,10:0}", "0") +
                                string.Format(culture, "{0,10:0}", "0"));
                        }

                        // Blade q-o lines continue the numbering after the inlet lines. In the
                        // example above they run from 3 to 16, with different literal codes in the
                        // blade and type fields.
                        for (int i = 0; i < nMstn; i++)
                        {
                            sb.AppendLine(string.Format(culture, "{0,3:0}", i + 1 + nInlLe) +
                                string.Format(culture, "{0,12:0.000000}", points[0][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", points[nSpan - 1][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", points[0][i].X * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", points[nSpan - 1][i].X * 1000.0f) +
                                string.Format(culture, "{0,10:0}", "13") + string.Format(culture, "{0,10:0}", nSpan) +
                                string.Format(culture, "{0,10:0}", "3") + string.Format(culture, "{0,10:0}", "0") +
                                string.Format(culture, "{0,10:0}", "0"));
                        }

                        // Outlet q-o lines follow the blade lines; in the example they are 17 to
                        // 19. They use the same literal codes as the inlet lines.
                        for (int i = 0; i < nOulTe; i++)
                        {
                            sb.AppendLine(string.Format(culture, "{0,3:0}", i + 1 + nInlLe + nMstn) +
                                string.Format(culture, "{0,12:0.000000}", oPoints[0][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", oPoints[nSpan - 1][i].Y * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", oPoints[0][i].X * 1000.0f) +
                                string.Format(culture, "{0,12:0.000000}", oPoints[nSpan - 1][i].X * 1000.0f) +
                                string.Format(culture, "{0,10:0}", "0") + string.Format(culture, "{0,10:0}", nSpan) +
                                string.Format(culture, "{0,10:0}", "1") + string.Format(culture, "{0,10:0}", "0") +
                                string.Format(culture, "{0,10:0}", "0"));
                        }

                        sb.AppendLine();

                        sb.AppendLine("Line 4: Geometry of quasi-orthogonal line and blade (for each q-o j=1 to n_curve(i))");
                        sb.AppendLine(string.Format("{0,5}", "i") + string.Format("{0,5}", "j") +
                            string.Format("{0,12}", "r_qo") + string.Format("{0,12}", "theta_qo") + string.Format("{0,12}", "z_qo") +
                            string.Format("{0,12}", "thu_qo") + string.Format("{0,12}", "gamma_r_qo") + string.Format("{0,12}", "gamma_z_qo")
                            );

                        // Section 4 writes nSpan rows for each q-o. Inlet rows carry only r and z;
                        // theta, thickness and both angles are zero.
                        for (int i = 0; i < nInlLe; i++)
                        {
                            for (int j = 0; j < nSpan; j++)
                            {
                                // The q-o number and span index are both 1-based. Coordinates are
                                // scaled by 1000, as in section 3.
                                sb.AppendLine(string.Format(culture, "{0,5:0}", i + 1) +
                                    string.Format(culture, "{0,5:0}", j + 1) +
                                    string.Format(culture, "{0,12:0.000000}", iPoints[j][i].Y * 1000.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0) +
                                    string.Format(culture, "{0,12:0.000000}", iPoints[j][i].X * 1000.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f)
                                    );
                            }
                        }

                        // Blade rows carry the computed theta, the scaled thickness and both blade
                        // angles for span j at station i. They are indexed [j][i] because the
                        // tables are stored span-first.
                        for (int i = 0; i < nMstn; i++)
                        {
                            for (int j = 0; j < nSpan; j++)
                            {
                                sb.AppendLine(string.Format(culture, "{0,5:0}", i + 1 + nInlLe) +
                                    string.Format(culture, "{0,5:0}", j + 1) +
                                    string.Format(culture, "{0,12:0.000000}", points[j][i].Y * 1000.0f) +  //R_qo in (mm)
                                    string.Format(culture, "{0,12:0.000000}", thetapts[j][i]) + // theta_qo (deg)
                                    string.Format(culture, "{0,12:0.000000}", points[j][i].X * 1000.0f) + // z_qo (mm)
                                    string.Format(culture, "{0,12:0.000000}", isoBetas[j][i] * 1000.0f) + // thu_qo (mm)
                                    string.Format(culture, "{0,12:0.000000}", iwvang[j][i]) + // gamma_r_qo (deg)
                                    string.Format(culture, "{0,12:0.000000}", oLeanAngs[j][i]) // gamma_z_qo (deg)
                                    );
                            }
                        }

                        // Outlet rows mirror the inlet rows, with zeros for every field except r
                        // and z.
                        for (int i = 0; i < nOulTe; i++)
                        {
                            for (int j = 0; j < nSpan; j++)
                            {
                                sb.AppendLine(string.Format(culture, "{0,5:0}", i + 1 + nInlLe + nMstn) +
                                    string.Format(culture, "{0,5:0}", j + 1) +
                                    string.Format(culture, "{0,12:0.000000}", oPoints[j][i].Y * 1000.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f) +
                                    string.Format(culture, "{0,12:0.000000}", oPoints[j][i].X * 1000.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f) +
                                    string.Format(culture, "{0,12:0.000000}", 0.0f)
                                    );
                            }
                        }
                        sb.AppendLine();

                        sb.AppendLine("Line 5: Additional geometry data (n_curve(i) lines for each blade row)");

                        sb.AppendLine(string.Format("{0,5}", "j") + string.Format("{0,15}", "throat") + string.Format("{0,15}", "throat_pos") +
                            string.Format("{0,15}", "clearance") + string.Format("{0,15}", "max_thickness") + string.Format("{0,15}", "te_thickness") +
                            string.Format("{0,15}", "dummy1") + string.Format("{0,15}", "dummy2") + string.Format("{0,15}", "dummy3")
                            );

                        // Section 5 holds one all-zero row per span section, nSpan rows in all.
                        for (int j = 0; j < nSpan; j++)
                        {
                            sb.AppendLine(string.Format(culture, "{0,5:0}", j + 1) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f) +
                                string.Format(culture, "{0,15:0.000000}", 0.0f)
                                );
                        }
                        sb.AppendLine();

                        // The finished text is set as GeoData on the geometry provider.
                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            context.Project.SetProperty(geo.GetDataReference(), "GeoData", sb.ToString());
                        }
                        // The geometry provider's TransferData is rebuilt as a list with a single
                        // dictionary, for one blade row. It repeats the same text and adds fixed
                        // status and machine type entries.
                        List<Dictionary<string, string>> transferData = new List<Dictionary<string, string>>();
                        Dictionary<string, string> transferData1 = new Dictionary<string, string>();
                        transferData1.Add("GeoData", sb.ToString());
                        transferData1.Add("Status", "OK");
                        transferData1.Add("MachineType", "Radial Turbine");
                        transferData1.Add("NumBladeRows", "1");
                        transferData.Add(transferData1);

                        // This restores TransferData that was cleared before the calculation.
                        // Outside the Model branch, both providers keep the null set earlier.
                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            context.Project.SetProperty(geo.GetDataReference(), "TransferData", transferData);
                        }

                        // Each entry is a value string, followed by a unit string for the entries
                        // that have one. GammaGas has only a value.
                        Dictionary<string , List<string>> transTFData = new Dictionary<string, List<string>>();
                        // float.ToString uses the current culture here, unlike the en-US culture
                        // used for the geometry text.
                        transTFData.Add("RotationalSpeed", new List<string> { omega.ToString(), "rev min^-1" });
                        transTFData.Add("MassFlow", new List<string> { massFlow.ToString(), "kg s^-1" });
                        // The inlet total pressure comes from the computed P02, while the inlet
                        // total temperature is the user's stagnation temperature input.
                        transTFData.Add("InletPt", new List<string> { P02.ToString(), "Pa" });
                        transTFData.Add("InletTt", new List<string> { stagTemp.ToString(), "K" });
                        transTFData.Add("InletSwirlAngle", new List<string> { Alpha2.ToString(), "degree" });
                        transTFData.Add("CpGas", new List<string>() { Cp.ToString(), "J kg^-1 K^-1" });
                        transTFData.Add("GammaGas", new List<string>() { Gamma.ToString() });
                        // The reference diameter is twice the R2 radius in metres, computed in
                        // double precision before conversion to text.
                        transTFData.Add("RefDiameter", new List<string>() { (2.0 * D2).ToString(), "m" });
                        using (context.ContainerWriteLock(this.Container.ContainerReference))
                        {
                            context.Project.SetProperty(tfp.GetDataReference(), "TransferData", transTFData);
                        }
                    }
                    // The state is set to up to date on both paths, whether or not the Model
                    // branch ran, and whether or not NaNs were replaced.
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        context.Project.SetProperty(GetDataReference(), "State", ProjectSchematic.State.UpToDate);
                        // Signalling the container after the state change lets it see every
                        // property written above as one completed update.
                        Container.SignalUpdated();
                    }
                    // The NaN warning comes after the results are published and the state is
                    // marked up to date. It only tells the user that sentinel values were written.
                    if (nans)
                        ErrorMessage.showMessage(context, MessageType.Warning, "VistaRTD", Message.Format("Vista RTD. Please check the output data. Some of the results values may be invalid."));
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception, while its message
                    // becomes the user-visible text.
                    throw new UserReadableFailureException(ex.Message.ToString(), ex);
                }
            }
            else
                throw new UserReadableFailureException(Message.Format("Vista RTD is only available on Windows platforms."));
        }
    }
}
