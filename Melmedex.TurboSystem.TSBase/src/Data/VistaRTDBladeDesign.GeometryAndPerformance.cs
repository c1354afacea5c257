/*
 * Declares the geometry inputs and performance results of the VistaRTDBladeDesign partial class as
 * thin properties over private fields, each tagged with a SpecAttribute that gives its label,
 * group, access level, usage and persistence. Inputs in the "Geometry inputs" group are ReadWrite
 * and carry defaults, and some carry ranges; results in the Performance, velocity, impeller
 * geometry and nozzle groups are marked ReadOnly with Mission usage. A few input setters keep a
 * companion member in step. The clearance and impeller length options set user flags, the surface
 * finish sets a numeric roughness, and the spanwise option is mirrored as an integer. Those
 * numeric companions are tagged Write, Legacy and ExposureLevel.None, so only the enum options
 * carry labels.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.TurboSystem.RTDGUI;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using System.Windows.Forms;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Selects how tip clearance is given, with Ratio as the default. The setter also derives
        /// ClearUserOpt from the option, so the two cannot disagree after a set through this
        /// property.
        /// </summary>
        [SpecAttribute(Label = "Axial tip clearance", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Default = VistaCommonTypes.ClearanceType.Ratio)]
        public VistaCommonTypes.ClearanceType ClearanceOption
        {
            get { return _clearanceOption; }
            set
            {
                _clearanceOption = value;
                // The flag is recomputed on every set: User gives true, and any other option, such
                // as the default Ratio, gives false. Switching away from User does not reset
                // ClearRatioUser or ClearUser, so both keep their last values for when User is
                // chosen again.
                ClearUserOpt = _clearanceOption == VistaCommonTypes.ClearanceType.User;
            }
        }

        /// <summary>
        /// The attribute declares a range of 0 to 1 with a default of 0.04. The setter applies no
        /// clamp of its own, so a value such as 1.5 is stored exactly as given.
        /// </summary>
        [SpecAttribute(Label = "Tip clearance ratio", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Min = 0.0f, Max = 1.0f, Default = 0.04f)]
        public float ClearRatioUser
        {
            get { return _clearRatioUser; }
            set
            {
                _clearRatioUser = value;
            }
        }

        /// <summary>
        /// Dimensional clearance, typed as a Length Quantity, with its minimum and default written
        /// as unit strings in millimetres. As with the ratio, the setter stores the value without
        /// checking it against Min.
        /// </summary>
        [SpecAttribute(Label = "Tip clearance", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Length", Min = "0.0 [mm]", Default = "0.2 [mm]")]
        public Quantity ClearUser
        {
            get { return _clearUser; }
            set
            {
                _clearUser = value;
            }
        }

        /// <summary>
        /// Flag recording whether the impeller length ratio comes from the user. The
        /// ImpellerLengthOption setter rewrites it, but it is also public, ReadWrite and persisted,
        /// so a direct assignment can leave it out of step with the option until the option is set
        /// again.
        /// </summary>
        [SpecAttribute(Label = "User-specified impeller length ratio", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Default = false)]
        public bool ImpellerLengthUserOpt
        {
            get { return _impellerLengthUserOpt; }
            set
            {
                _impellerLengthUserOpt = value;
            }
        }

        /// <summary>
        /// Works like ClearanceOption, but for the impeller length/diameter ratio. The default is
        /// Ratio, which leaves ImpellerLengthUserOpt false.
        /// </summary>
        [SpecAttribute(Label = "Impeller length ratio", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Default = VistaCommonTypes.ImpellerLengthType.Ratio)]
        public VistaCommonTypes.ImpellerLengthType ImpellerLengthOption
        {
            get { return _impellerLengthOption; }
            set
            {
                _impellerLengthOption = value;
                // Goes through the public property rather than the field. That property's setter
                // only stores the value, so the effect is the same as writing the field.
                ImpellerLengthUserOpt = _impellerLengthOption == VistaCommonTypes.ImpellerLengthType.User;
            }
        }

        /// <summary>
        /// Input ratio with a declared minimum of 0.05 and a default of 0.35. Its label is the same
        /// as the read-only ImpellerLength result in the "Impeller geometry" group, and the two are
        /// told apart only by their groups and access levels.
        /// </summary>
        [SpecAttribute(Label = "Impeller length/diameter Ratio", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Min = 0.05F, Default = (float)0.35)]
        public float ImpellerLengthUser { get { return _impellerLengthUser; } set { _impellerLengthUser = value; } }

        /// <summary>
        /// Numeric roughness kept for legacy use. It is written by the SurfaceFinish setter, and
        /// Exposure None keeps it out of the labelled inputs.
        /// </summary>
        [SpecAttribute(Access = SpecAccess.Write, Usage = SpecUsage.Legacy, Exposure = ExposureLevel.None, IsPersistent = true)]
        public float Roughness { get { return _roughness; } set { _roughness = value; } }

        /// <summary>
        /// Surface finish choice, with MillFinished_32rms as the default. Setting it also sets the
        /// numeric Roughness through the switch below.
        /// </summary>
        [SpecAttribute(Label = "Surface roughness", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Default = VistaCommonTypes.RoughnessType.MillFinished_32rms)]
        public VistaCommonTypes.RoughnessType SurfaceFinish
        {
            get { return _surfaceFinish; }
            set
            {
                _surfaceFinish = value;

                // Only the two listed finishes map to a number. Any other RoughnessType member
                // falls through the switch and leaves Roughness at whatever value it held before,
                // so a new finish needs its own case here.
                switch (_surfaceFinish)
                {
                    case VistaCommonTypes.RoughnessType.Polished:
                        // Assigned through the Roughness property, whose setter stores the value
                        // directly.
                        Roughness = 1.6e-06f;
                        break;
                    case VistaCommonTypes.RoughnessType.MillFinished_32rms:
                        Roughness = 6.3e-06f;
                        break;
                }
            }
        }

        /// <summary>
        /// Integer mirror of SpanwiseDistributionOption, tagged Legacy with no exposure like
        /// Roughness.
        /// </summary>
        [SpecAttribute(Access = SpecAccess.Write, Usage = SpecUsage.Legacy, Exposure = ExposureLevel.None, IsPersistent = true)]
        public int SpanwiseDistribution { get { return _spanwiseDistribution; } set { _spanwiseDistribution = value; } }

        [SpecAttribute(Label = "Spanwise distribution", Group = "Geometry inputs", Access = SpecAccess.ReadWrite, Usage = SpecUsage.None, IsPersistent = true, Default = VistaRTDOptionTypes.SpanwiseDistributionType.Linear)]
        public VistaRTDOptionTypes.SpanwiseDistributionType SpanwiseDistributionOption
        {
            get { return _spanwiseDistributionOption; }
            set
            {
                _spanwiseDistributionOption = value;
                // The cast stores the enum member's underlying integer, so the number tracks the
                // enum's declared values. Only setting the option updates this integer: assigning
                // SpanwiseDistribution directly does not change SpanwiseDistributionOption.
                SpanwiseDistribution = (int)_spanwiseDistributionOption;
            }
        }

        /// <summary>
        /// Legacy span count with the same Write, Legacy and no-exposure tagging. No setter in this
        /// class part derives it from another property.
        /// </summary>
        [SpecAttribute(Access = SpecAccess.Write, Usage = SpecUsage.Legacy, Exposure = ExposureLevel.None, IsPersistent = true)]
        public int nSpan { get { return _nspan; } set { _nspan = value; } }

        /// <summary>
        /// The performance results start here. Their attributes say ReadOnly with Mission usage,
        /// but the C# setters stay public, so ReadOnly is only the attribute's access level and not
        /// an enforced restriction in this code. Dimensional values such as this are Quantity with
        /// a QuantityName, while dimensionless ones are float.
        /// </summary>
        [SpecAttribute(Label = "Mean specific heat capacity", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Specific Heat Capacity")]
        public Quantity CpMean { get { return _cpMean; } set { _cpMean = value; } }

        /// <summary>
        /// Dimensionless, so stored as a plain float with no QuantityName.
        /// </summary>
        [SpecAttribute(Label = "Mean ratio of specific heats", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float GammaMean { get { return _gammaMean; } set { _gammaMean = value; } }

        /// <summary>
        /// Velocity ratio taken at the shroud, unlike the RMS exit values further down.
        /// </summary>
        [SpecAttribute(Label = "Exit/inlet relative velocity (shroud)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float RelVelRatShroud { get { return _relVelRatShroud; } set { _relVelRatShroud = value; } }

        /// <summary>
        /// The label calls this the flow coefficient, while the name reads as a velocity ratio.
        /// VelRatio2 carries a different label, so the number in each name does not indicate an
        /// inlet or exit station.
        /// </summary>
        [SpecAttribute(Label = "Flow coefficient", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float VelRatio1 { get { return _velRatio1; } set { _velRatio1 = value; } }

        /// <summary>
        /// Expansion ratio described in its label as t-s, matching the t-s efficiencies below.
        /// </summary>
        [SpecAttribute(Label = "Expansion Ratio (t-s)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float ExpRatioTs { get { return _expRatioTs; } set { _expRatioTs = value; } }

        /// <summary>
        /// Overall choke ratio. NozChkRatio at the end of this part holds the choke ratio in the
        /// "Nozzle geometry" group.
        /// </summary>
        [SpecAttribute(Label = "Overall choke ratio", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float OvrChkRatio { get { return _ovrChkRatio; } set { _ovrChkRatio = value; } }

        /// <summary>
        /// Labelled as the flow function, stored as a dimensionless float.
        /// </summary>
        [SpecAttribute(Label = "Flow function", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float MrootToverP { get { return _mrootToverP; } set { _mrootToverP = value; } }

        /// <summary>
        /// The only Power Quantity here, and it has no default.
        /// </summary>
        [SpecAttribute(Label = "Power", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Power")]
        public Quantity Power { get { return _power; } set { _power = value; } }

        [SpecAttribute(Label = "Reaction", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float Reaction { get { return _reaction; } set { _reaction = value; } }

        /// <summary>
        /// Labelled as inlet blade speed over spouting velocity, which is a different quantity from
        /// VelRatio1 despite the similar name.
        /// </summary>
        [SpecAttribute(Label = "Inlet blade speed / spouting velocity", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float VelRatio2 { get { return _velRatio2; } set { _velRatio2 = value; } }

        [SpecAttribute(Label = "Loading", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float Loading { get { return _loading; } set { _loading = value; } }

        /// <summary>
        /// Specific speed, stored as a float with no unit attached, so any unit convention lives
        /// with whoever sets it.
        /// </summary>
        [SpecAttribute(Label = "Specific speed", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float Ns { get { return _ns; } set { _ns = value; } }

        /// <summary>
        /// Station 2 holds the inlet values and station 3 the exit values in the labels that
        /// follow. The static and total forms are separate properties, for example T2 and T02.
        /// </summary>
        [SpecAttribute(Label = "Inlet static temperature", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Temperature")]
        public Quantity T2 { get { return _t2; } set { _t2 = value; } }

        [SpecAttribute(Label = "Inlet total temperature", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Temperature")]
        public Quantity T02 { get { return _t02; } set { _t02 = value; } }

        [SpecAttribute(Label = "Inlet static pressure", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Pressure")]
        public Quantity P2 { get { return _p2; } set { _p2 = value; } }

        [SpecAttribute(Label = "Inlet total pressure", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Pressure")]
        public Quantity P02 { get { return _p02; } set { _p02 = value; } }

        /// <summary>
        /// The exit-side static and total values use the same Quantity names as the inlet ones.
        /// </summary>
        [SpecAttribute(Label = "Exit static temperature", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Temperature")]
        public Quantity T3 { get { return _t3; } set { _t3 = value; } }

        [SpecAttribute(Label = "Exit total temperature", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Temperature")]
        public Quantity T03 { get { return _t03; } set { _t03 = value; } }

        [SpecAttribute(Label = "Exit static pressure", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Pressure")]
        public Quantity P3 { get { return _p3; } set { _p3 = value; } }

        [SpecAttribute(Label = "Exit total pressure", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Pressure")]
        public Quantity P03 { get { return _p03; } set { _p03 = value; } }

        /// <summary>
        /// Stage and impeller efficiencies each come in t-t and t-s forms, as four independent
        /// floats.
        /// </summary>
        [SpecAttribute(Label = "Stage efficiency (t-t)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float EtaStageTT { get { return _etaStageTT; } set { _etaStageTT = value; } }

        [SpecAttribute(Label = "Stage efficiency (t-s)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float EtaStageTS { get { return _etaStageTS; } set { _etaStageTS = value; } }

        [SpecAttribute(Label = "Impeller efficiency (t-t)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float EtaImpTT { get { return _etaImpTT; } set { _etaImpTT = value; } }

        [SpecAttribute(Label = "Impeller efficiency (t-s)", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float EtaImpTS { get { return _etaImpTS; } set { _etaImpTS = value; } }

        /// <summary>
        /// The five component losses and TotalLoss are stored separately. None of these setters
        /// derives TotalLoss from the parts, so each holds exactly what was last assigned to it.
        /// </summary>
        [SpecAttribute(Label = "Friction loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float FricLoss { get { return _fricLoss; } set { _fricLoss = value; } }

        [SpecAttribute(Label = "Loading loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float LoadLoss { get { return _loadLoss; } set { _loadLoss = value; } }

        [SpecAttribute(Label = "Clearance loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float ClearLoss { get { return _clearLoss; } set { _clearLoss = value; } }

        [SpecAttribute(Label = "Incidence loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float IncLoss { get { return _incLoss; } set { _incLoss = value; } }

        [SpecAttribute(Label = "Exit loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float ExitLoss { get { return _exitLoss; } set { _exitLoss = value; } }

        /// <summary>
        /// Holds only the value assigned to it and is not computed from the five loss properties
        /// above.
        /// </summary>
        [SpecAttribute(Label = "Total loss", Group = "Performance", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float TotalLoss { get { return _totalLoss; } set { _totalLoss = value; } }

        /// <summary>
        /// The inlet velocity group begins here, with the absolute and relative Mach numbers at
        /// station 2.
        /// </summary>
        [SpecAttribute(Label = "Mach number", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float Mach2 { get { return _mach2; } set { _mach2 = value; } }

        [SpecAttribute(Label = "Relative Mach number", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float MachRel2 { get { return _machRel2; } set { _machRel2 = value; } }

        /// <summary>
        /// Velocities are Velocity Quantities, and the angles Alpha2 and Beta2 below are Angle
        /// Quantities.
        /// </summary>
        [SpecAttribute(Label = "Blade speed", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity U2 { get { return _u2; } set { _u2 = value; } }

        [SpecAttribute(Label = "Absolute velocity", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity V2 { get { return _v2; } set { _v2 = value; } }

        [SpecAttribute(Label = "Relative velocity", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity W2 { get { return _w2; } set { _w2 = value; } }

        [SpecAttribute(Label = "Swirl velocity", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity Vw2 { get { return _vw2; } set { _vw2 = value; } }

        [SpecAttribute(Label = "Radial velocity", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity Vr2 { get { return _vr2; } set { _vr2 = value; } }

        [SpecAttribute(Label = "Absolute flow angle", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Alpha2 { get { return _alpha2; } set { _alpha2 = value; } }

        [SpecAttribute(Label = "Relative flow angle", Group = "Inlet velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Beta2 { get { return _beta2; } set { _beta2 = value; } }

        /// <summary>
        /// Exit values mix averaging bases: Mach, V3rms, Vw3rms, Vax3rms and Beta3 are RMS values,
        /// while MachRel3shroud, U3shroud, W3shroud and Beta3shroud are taken at the shroud.
        /// </summary>
        [SpecAttribute(Label = "Absolute Mach number (RMS)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float Mach3rms { get { return _mach3rms; } set { _mach3rms = value; } }

        [SpecAttribute(Label = "Relative Mach number (shroud)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float MachRel3shroud { get { return _machRel3shroud; } set { _machRel3shroud = value; } }

        [SpecAttribute(Label = "Tip speed", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity U3shroud { get { return _u3shroud; } set { _u3shroud = value; } }

        [SpecAttribute(Label = "Absolute velocity (RMS)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity V3rms { get { return _v3rms; } set { _v3rms = value; } }

        [SpecAttribute(Label = "Relative velocity (shroud)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity W3shroud { get { return _w3shroud; } set { _w3shroud = value; } }

        [SpecAttribute(Label = "Swirl velocity (RMS)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity Vw3rms { get { return _vw3rms; } set { _vw3rms = value; } }

        [SpecAttribute(Label = "Axial velocity (RMS)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity Vax3rms { get { return _vax3rms; } set { _vax3rms = value; } }

        /// <summary>
        /// The exit absolute flow angle carries no RMS or shroud qualifier in its label.
        /// </summary>
        [SpecAttribute(Label = "Absolute flow angle", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Alpha3 { get { return _alpha3; } set { _alpha3 = value; } }

        [SpecAttribute(Label = "Relative flow angle (shroud)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Beta3shroud { get { return _beta3shroud; } set { _beta3shroud = value; } }

        /// <summary>
        /// Impeller geometry results, with the diameters and tip width stored as Length Quantities.
        /// </summary>
        [SpecAttribute(Label = "Inlet diameter", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Length")]
        public Quantity D2 { get { return _d2; } set { _d2 = value; } }

        [SpecAttribute(Label = "Tip width", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Length")]
        public Quantity TipWidth { get { return _tipWidth; } set { _tipWidth = value; } }

        [SpecAttribute(Label = "Hub exit diameter", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Length")]
        public Quantity D3hub { get { return _d3hub; } set { _d3hub = value; } }

        [SpecAttribute(Label = "Shroud exit diameter", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Length")]
        public Quantity D3shroud { get { return _d3shroud; } set { _d3shroud = value; } }

        /// <summary>
        /// Dimensionless diameter ratio, labelled as taken at RMS.
        /// </summary>
        [SpecAttribute(Label = "Inlet/exit diameter (RMS)", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float DiameterRatio { get { return _diameterRatio; } set { _diameterRatio = value; } }

        /// <summary>
        /// Result-side impeller length/diameter ratio. Compare it with the ImpellerLengthUser
        /// input, which has the same label.
        /// </summary>
        [SpecAttribute(Label = "Impeller length/diameter Ratio", Group = "Impeller geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float ImpellerLength { get { return _impellerLength; } set { _impellerLength = value; } }

        /// <summary>
        /// Unlike the results around it, this is tagged Access Write rather than ReadOnly, and it
        /// is the only member in "Impeller geometry" without a ReadOnly access level. Its relation
        /// to the ClearRatioUser input is not set by any code in this part.
        /// </summary>
        [SpecAttribute(Label = "Axial clearance ratio", Group = "Impeller geometry", Access = SpecAccess.Write, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float ClearRatio { get { return _clearRatio; } set { _clearRatio = value; } }

        /// <summary>
        /// Sits after the geometry members in source order, but its Group places it with the other
        /// exit velocities and angles, next to Beta3shroud and Beta3hub.
        /// </summary>
        [SpecAttribute(Label = "Relative flow angle (RMS)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Beta3 { get { return _beta3; } set { _beta3 = value; } }

        [SpecAttribute(Label = "Relative flow angle (hub)", Group = "Exit velocities and angles", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Beta3hub { get { return _beta3hub; } set { _beta3hub = value; } }

        /// <summary>
        /// The choke ratio for the nozzle, grouped under "Nozzle geometry". It is separate from
        /// OvrChkRatio in the Performance group.
        /// </summary>
        [SpecAttribute(Label = "Choke ratio", Group = "Nozzle geometry", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Mission, IsPersistent = true)]
        public float NozChkRatio { get { return _nozChkRatio; } set { _nozChkRatio = value; } }
    }
}
