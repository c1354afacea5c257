using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// This class provides Vista CPD properties for export
    /// </summary>
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {
        #region Public Data specifications

        #region Impeller Geometry

        /// <summary>
        /// Gets or sets Shroud leading edge blade angle
        /// </summary>
        [SpecAttribute(Label = "Shroud leading edge blade angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "16.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity Beta1BladeShrUser { get { return _beta1BladeShrUser; } set { _beta1BladeShrUser = value; } }

        /// <summary>
        /// Gets or sets Shroud leading edge incidence
        /// </summary>
        [SpecAttribute(Label = "Incidence at shroud", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "0.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity IncShrUser { get { return _incShrUser; } set { _incShrUser = value; } }

        /// <summary>
        /// Gets or sets Exit blade angle
        /// </summary>
        [SpecAttribute(Label = "Exit blade angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "22.5 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity Beta2Blade { get { return _beta2Blade; } set { _beta2Blade = value; } }

        /// <summary>
        /// Gets or sets Shroud leading edge angular location
        /// </summary>
        [SpecAttribute(Label = "Shroud leading edge angular location", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "10.0 [degree]", IsPersistent = true, Exposure = ExposureLevel.Developer, Group = "Impeller geometry")]
        public Quantity Theta1MerShr { get { return _theta1MerShr; } set { _theta1MerShr = value; } }

        /// <summary>
        /// Gets or sets Hub inlet draft angle
        /// </summary>
        [SpecAttribute(Label = "Hub inlet draft angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "30.0 [degree]", Min = "0.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity HubInletDraft { get { return _hubInletDraft; } set { _hubInletDraft = value; } }

        /// <summary>
        /// Gets or sets Minimum shaft diameter to shroud leading edge diameter ratio
        /// </summary>
        [SpecAttribute(Label = "Shaft minimum diameter factor", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 1.1f, Min = 1.0f, IsPersistent = true, Group = "Impeller geometry")]
        public float MinDiamFactor { get { return _minDiamFactor; } set { _minDiamFactor = value; } }

        /// <summary>
        /// Gets or sets Hub eye diameter to shaft diameter ratio
        /// </summary>
        [SpecAttribute(Label = "Shaft diameter ratio Dhub/Dshaft", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 1.5f, Min = 1.0f, IsPersistent = true, Group = "Impeller geometry")]
        public float ShaftDiamRatio { get { return _shaftDiamRatio; } set { _shaftDiamRatio = value; } }

        /// <summary>
        /// Gets or sets Ratio of blade thickness to  rotor exit diameter
        /// </summary>
        [SpecAttribute(Label = "Vane thickness ratio thk/D2", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 0.03f, Min = 0.001f, IsPersistent = true, Group = "Impeller geometry")]
        public float ThkRatio { get { return _thkRatio; } set { _thkRatio = value; } }

        /// <summary>
        /// Gets or sets Dia2 option
        /// </summary>
        [SpecAttribute(Label = "Tip diameter specification", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = TipDiamType.OUTPUTHEADCOEFFUSER, IsPersistent = true, Group = "Impeller geometry")]
        public VistaCPDOptionTypes.TipDiamType D2Opt { get { return _d2Opt; } set { _d2Opt = value; } }

        /// <summary>
        /// Gets or sets Headcoefficient
        /// </summary>
        [SpecAttribute(Label = "Head coefficient", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 0.46f, IsPersistent = true, Group = "Impeller geometry")]
        public float HeadCoeffUser { get { return _headCoeffUser; } set { _headCoeffUser = value; } }

        /// <summary>
        /// Gets or sets D2User
        /// </summary>
        [SpecAttribute(Label = "Tip diameter", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Length", Default = "280.0 [mm]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity D2User { get { return _d2User; } set { _d2User = value; } }

        /// <summary>
        /// Gets or sets Hub/Mean LE Blade Angle Specification
        /// </summary>
        [SpecAttribute(Label = "Hub/Mean LE blade angles", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = HubLEBetaType.INPUTHUBMEANANGLES, IsPersistent = true, Group = "Impeller geometry")]
        public VistaCPDOptionTypes.HubLEBetaType HubBeta1Opt { get { return _hubBeta1Opt; } set { _hubBeta1Opt = value; } }

        /// <summary>
        /// Gets or sets Beta1Hub user
        /// </summary>
        [SpecAttribute(Label = "Hub leading edge blade angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "27.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity Beta1BladeHubUser { get { return _beta1BladeHubUser; } set { _beta1BladeHubUser = value; } }

        /// <summary>
        /// Gets or sets Beta1 user
        /// </summary>
        [SpecAttribute(Label = "Mean leading edge blade angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "19.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity Beta1BladeUser { get { return _beta1BladeUser; } set { _beta1BladeUser = value; } }

        /// <summary>
        /// Gets or sets Casing/impeller rake angle
        /// </summary>
        [SpecAttribute(Label = "Exit rake angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "0.0 [degree]", IsPersistent = true, Group = "Impeller geometry")]
        public Quantity RakeUser { get { return _rakeUser; } set { _rakeUser = value; } }

        #endregion

        #region Volute Geometry

        /// <summary>
        /// Gets or sets Nsec
        /// </summary>
        [SpecAttribute(Label = "Number of cross sections", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 9, IsPersistent = true, Exposure = ExposureLevel.Developer, Group = "Volute geometry")]
        public int NSec { get { return _nSec; } set { _nSec = value; } }

        /// <summary>
        /// Gets or sets casing rotation angle
        /// </summary>
        [SpecAttribute(Label = "Casing rotation angle", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Angle", Default = "14.0 [degree]", IsPersistent = true, Min = "0.0 [degree]", Max = "45.0 [degree]", Group = "Volute geometry")]
        public Quantity ThetaCR { get { return _thetaCR; } set { _thetaCR = value; } }

        /// <summary>
        /// Gets or sets Ellipic
        /// </summary>
        [SpecAttribute(Label = "Elliptic/circular style cross section", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = true, IsPersistent = true, Exposure = ExposureLevel.Developer, Group = "Volute geometry")]
        public bool Elliptic { get { return _elliptic; } set { _elliptic = value; } }

        /// <summary>
        /// Gets or sets Rectangular
        /// </summary>
        [SpecAttribute(Label = "Rectangular style cross section", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = false, IsPersistent = true, Exposure = ExposureLevel.Developer, Group = "Volute geometry")]
        public bool Rectangular { get { return _rectangular; } set { _rectangular = value; } }

        /// <summary>
        /// Gets or sets Casing aspect ratio
        /// </summary>
        [SpecAttribute(Label = "Aspect ratio (height/width)", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = 0.7f, IsPersistent = true, Group = "Volute geometry")]
        public float AspectRatio { get { return _aspectRatio; } set { _aspectRatio = value; } }

        /// <summary>
        /// Volute style option
        /// </summary>
        [SpecAttribute(Label = "Volute style", Default = VoluteType.ELLIPTICCIRCULAR, IsPersistent = true, Exposure = default(ExposureLevel), Group = "Volute geometry")]
        public VistaCPDOptionTypes.VoluteType VoluteStyleOpt
        {
            get { return _voluteStyleOpt; }
            set
            {
                _voluteStyleOpt = value;
                // The switch reads the field just assigned, so the flags always follow the new
                // style. Only the two listed styles change the flags; any other value leaves
                // Elliptic and Rectangular as they were.
                switch (_voluteStyleOpt)
                {
                    // Elliptic/circular style: the elliptic flag is set and the rectangular flag
                    // cleared, so exactly one cross-section flag is true.
                    case VoluteType.ELLIPTICCIRCULAR:
                        Elliptic = true;
                        Rectangular = false;
                        break;
                    // Rectangular style: the flags are the reverse of the elliptic case, again
                    // leaving exactly one of them true.
                    case VoluteType.RECTANGULAR:
                        // The flags are set through their public properties rather than the
                        // backing fields, so any logic later added to those setters also runs
                        // here.
                        Elliptic = false;
                        Rectangular = true;
                        // Each case ends with break because C# does not allow falling through from
                        // one non-empty case into the next.
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets specification of user defined Diffuser exit diameter
        /// </summary>
        [SpecAttribute(Label = "Specify diffuser exit hydraulic diameter", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = false, IsPersistent = true, Group = "Volute geometry")]
        public bool UserDiamDiff { get { return _userDiamDiff; } set { _userDiamDiff = value; } }

        /// <summary>
        /// Gets or sets user defined Diffuser exit diameter
        /// </summary>
        [SpecAttribute(Label = "Diffuser exit diameter", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Length", Default = "200.0 [mm]", IsPersistent = true, Group = "Volute geometry")]
        public Quantity DiamDiffUser { get { return _diamDiffUser; } set { _diamDiffUser = value; } }

        /// <summary>
        /// Gets or sets specification of user defined Diffuser length
        /// </summary>
        [SpecAttribute(Label = "Specify diffuser length", Access = SpecAccess.Input, Usage = SpecUsage.None, Default = false, IsPersistent = true, Group = "Volute geometry")]
        public bool UserLengthDiff { get { return _userLengthDiff; } set { _userLengthDiff = value; } }

        /// <summary>
        /// Gets or sets user defined Diffuser length
        /// </summary>
        [SpecAttribute(Label = "Diffuser length", Access = SpecAccess.Input, Usage = SpecUsage.None, QuantityName = "Length", Default = "250.0 [mm]", IsPersistent = true, Group = "Volute geometry")]
        public Quantity LengthDiffUser { get { return _lengthDiffUser; } set { _lengthDiffUser = value; } }

        #endregion

        #region Impeller Results

        /// <summary>
        /// Gets or sets DShaft
        /// </summary>
        [SpecAttribute(Label = "Shaft diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity DShaft { get { return _dShaft; } set { _dShaft = value; } }

        /// <summary>
        /// Gets or sets DEyeHub
        /// </summary>
        [SpecAttribute(Label = "Hub eye diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity DEyeHub { get { return _dEyeHub; } set { _dEyeHub = value; } }

        /// <summary>
        /// Gets or sets DEye
        /// </summary>
        [SpecAttribute(Label = "Eye diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity DEye { get { return _dEye; } set { _dEye = value; } }

        /// <summary>
        /// Gets or sets Thk
        /// </summary>
        [SpecAttribute(Label = "Vane thickness", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity Thk { get { return _thk; } set { _thk = value; } }

        /// <summary>
        /// Gets or sets D1Hub
        /// </summary>
        [SpecAttribute(Label = "Leading edge hub diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity D1Hub { get { return _d1Hub; } set { _d1Hub = value; } }

        /// <summary>
        /// Gets or sets Mean leading edge diameter
        /// </summary>
        [SpecAttribute(Label = "Leading edge mean diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity D1 { get { return _d1; } set { _d1 = value; } }

        /// <summary>
        /// Gets or sets Leading edge shroud diameter
        /// </summary>
        [SpecAttribute(Label = "Leading edge shroud diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity D1Shr { get { return _d1Shr; } set { _d1Shr = value; } }

        /// <summary>
        /// Gets or sets Beta1Hub
        /// </summary>
        [SpecAttribute(Label = "Leading edge hub blade angle", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1BladeHub { get { return _beta1BladeHub; } set { _beta1BladeHub = value; } }

        /// <summary>
        /// Gets or sets Beta1
        /// </summary>
        [SpecAttribute(Label = "Leading edge mean blade angle", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1Blade { get { return _beta1Blade; } set { _beta1Blade = value; } }

        /// <summary>
        /// Gets or sets Leading edge shroud blade angle
        /// </summary>
        [SpecAttribute(Label = "Leading edge shroud blade angle", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1BladeShr { get { return _beta1BladeShr; } set { _beta1BladeShr = value; } }

        /// <summary>
        /// Gets or sets Cu1Hub
        /// </summary>
        [SpecAttribute(Label = "Tangential velocity at hub leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cu1Hub { get { return _cu1Hub; } set { _cu1Hub = value; } }

        /// <summary>
        /// Gets or sets Cu1
        /// </summary>
        [SpecAttribute(Label = "Tangential velocity at mean leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cu1 { get { return _cu1; } set { _cu1 = value; } }

        /// <summary>
        /// Gets or sets Cu1Shr
        /// </summary>
        [SpecAttribute(Label = "Tangential velocity at shroud leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cu1Shr { get { return _cu1Shr; } set { _cu1Shr = value; } }

        /// <summary>
        /// Gets or sets Cm1Hub
        /// </summary>
        [SpecAttribute(Label = "Meridional velocity at hub leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cm1Hub { get { return _cm1Hub; } set { _cm1Hub = value; } }

        /// <summary>
        /// Gets or sets Cm1
        /// </summary>
        [SpecAttribute(Label = "Meridional velocity at mean leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cm1 { get { return _cm1; } set { _cm1 = value; } }

        /// <summary>
        /// Gets or sets Cm1Shr
        /// </summary>
        [SpecAttribute(Label = "Meridional velocity at shroud leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cm1Shr { get { return _cm1Shr; } set { _cm1Shr = value; } }

        /// <summary>
        /// Gets or sets U1Hub
        /// </summary>
        [SpecAttribute(Label = "Blade speed at hub leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity U1Hub { get { return _u1Hub; } set { _u1Hub = value; } }

        /// <summary>
        /// Gets or sets U1
        /// </summary>
        [SpecAttribute(Label = "Blade speed at mean leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity U1 { get { return _u1; } set { _u1 = value; } }

        /// <summary>
        /// Gets or sets U1Shr
        /// </summary>
        [SpecAttribute(Label = "Blade speed at shroud leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity U1Shr { get { return _u1Shr; } set { _u1Shr = value; } }

        /// <summary>
        /// Gets or sets W1Hub
        /// </summary>
        [SpecAttribute(Label = "Relative velocity at hub leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity W1Hub { get { return _w1Hub; } set { _w1Hub = value; } }

        /// <summary>
        /// Gets or sets W1
        /// </summary>
        [SpecAttribute(Label = "Relative velocity at mean leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity W1 { get { return _w1; } set { _w1 = value; } }

        /// <summary>
        /// Gets or sets W1Shr
        /// </summary>
        [SpecAttribute(Label = "Relative velocity at shroud leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity W1Shr { get { return _w1Shr; } set { _w1Shr = value; } }

        /// <summary>
        /// Gets or sets Beta1Hub
        /// </summary>
        [SpecAttribute(Label = "Relative flow angle at hub leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1Hub { get { return _beta1Hub; } set { _beta1Hub = value; } }

        /// <summary>
        /// Gets or sets Beta1
        /// </summary>
        [SpecAttribute(Label = "Relative flow angle at mean leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1 { get { return _beta1; } set { _beta1 = value; } }

        /// <summary>
        /// Gets or sets Beta1Shr
        /// </summary>
        [SpecAttribute(Label = "Relative flow angle at shroud leading edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta1Shr { get { return _beta1Shr; } set { _beta1Shr = value; } }

        /// <summary>
        /// Gets or sets IncHub
        /// </summary>
        [SpecAttribute(Label = "Hub incidence", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity IncHub { get { return _incHub; } set { _incHub = value; } }

        /// <summary>
        /// Gets or sets Inc
        /// </summary>
        [SpecAttribute(Label = "Mean incidence", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Inc { get { return _inc; } set { _inc = value; } }

        /// <summary>
        /// Gets or sets IncShr
        /// </summary>
        [SpecAttribute(Label = "Shroud incidence", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity IncShr { get { return _incShr; } set { _incShr = value; } }

        /// <summary>
        /// Gets or sets D2
        /// </summary>
        [SpecAttribute(Label = "Tip diameter", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity D2 { get { return _d2; } set { _d2 = value; } }

        /// <summary>
        /// Gets or sets B2
        /// </summary>
        [SpecAttribute(Label = "Tip width", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Length", IsPersistent = true, Group = "Impeller results")]
        public Quantity B2 { get { return _b2; } set { _b2 = value; } }

        /// <summary>
        /// Gets or sets Beta2
        /// </summary>
        [SpecAttribute(Label = "Relatve flow angle at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Beta2 { get { return _beta2; } set { _beta2 = value; } }

        /// <summary>
        /// Gets or sets W2
        /// </summary>
        [SpecAttribute(Label = "Relatve flow velocity at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity W2 { get { return _w2; } set { _w2 = value; } }

        /// <summary>
        /// Gets or sets Alpha2
        /// </summary>
        [SpecAttribute(Label = "Absolute flow angle at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Angle", IsPersistent = true, Group = "Impeller results")]
        public Quantity Alpha2 { get { return _alpha2; } set { _alpha2 = value; } }

        /// <summary>
        /// Gets or sets C2
        /// </summary>
        [SpecAttribute(Label = "Absolute flow velocity at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity C2 { get { return _c2; } set { _c2 = value; } }

        /// <summary>
        /// Gets or sets Slip velocity
        /// </summary>
        [SpecAttribute(Label = "Slip velocity at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cus { get { return _cus; } set { _cus = value; } }

        /// <summary>
        /// Gets or sets Slip ratio
        /// </summary>
        [SpecAttribute(Label = "Slip ratio (Cus/U2) at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, IsPersistent = true, Group = "Impeller results")]
        public float SlipRatio { get { return _slipRatio; } set { _slipRatio = value; } }

        /// <summary>
        /// Gets or sets U2
        /// </summary>
        [SpecAttribute(Label = "Tip speed", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity U2 { get { return _u2; } set { _u2 = value; } }

        /// <summary>
        /// Gets or sets Cu2
        /// </summary>
        [SpecAttribute(Label = "Tangential velocity at trailing edge", Access = SpecAccess.Output, Usage = SpecUsage.Output, QuantityName = "Velocity", IsPersistent = true, Group = "Impeller results")]
        public Quantity Cu2 { get { return _cu2; } set { _cu2 = value; } }

        /// <summary>
        /// Gets or sets Hydraulic efficiency
        /// </summary>
        [SpecAttribute(Label = "Hydraulic efficiency", Access = SpecAccess.Output, Usage = SpecUsage.Output, IsPersistent = true, Group = "Impeller results")]
        public float HydEff { get { return _hydEff; } set { _hydEff = value; } }

        /// <summary>
        /// Gets or sets Volumetric efficiency
        /// </summary>
        [SpecAttribute(Label = "Volumetric efficiency", Access = SpecAccess.Output, Usage = SpecUsage.Output, IsPersistent = true, Group = "Impeller results")]
        public float VolEff { get { return _volEff; } set { _volEff = value; } }

        #endregion
        #endregion
    }
}
