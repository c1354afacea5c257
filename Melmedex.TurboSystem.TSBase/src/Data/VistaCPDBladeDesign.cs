/*
 * Holds the inputs and calculated results of a centrifugal pump blade design form as members of a
 * data entity, each described by a Spec attribute giving its group, label, default, limits and
 * whether it persists. The constructor gives every calculated result a zero value in a fixed unit
 * and fills the control-point lists, while the input fields are set only through their properties.
 * Most properties just store their value. Two option setters also change other state: the units
 * option rewrites the units string, and the efficiency option sets the correlation flag and
 * changes how the four efficiency setters behave. In the user-defined efficiency modes each setter
 * derives one efficiency from the other three, so the order in which they are set changes the
 * result.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;

using Melmedex.TurboSystem.TurboSetupGUI;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;


namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// VistaCPDBladeDesign contains all data for the Blade Design form of VistaCPD
    /// </summary>
    
    [DataEntity("VistaCPDBladeDesign", 
        MemberApplicabilityHandler = typeof(VistaCPDMemberApplicabilityHandler),
        Exposure = default(ExposureLevel),
        JournalVariableName = "vistaCPDProperties",
        ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD")]
    
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Backing fields for SIunits and ImperialUnits; the two flags are stored independently and
        /// nothing in this class keeps them exclusive.
        /// </summary>
        private bool _siUnits;
        private bool _imperialUnits;

        /// <summary>
        /// Units used throughout the form
        /// </summary>
        [Spec(Group = "General",
            Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Advanced,
            IsPersistent = true, Default = "mm")]
        public string BMunits;
        /// <summary>
        /// Backing field for BMunitsOption, whose setter also rewrites the public BMunits string;
        /// assigning BMunits directly does not update this option.
        /// </summary>
        VistaCPDOptionTypes.BMunitsType _bmUnitsOption;

        /// <summary>
        /// Backing field for BMExportOption; its setter stores the value with no side effects.
        /// </summary>
        VistaCPDOptionTypes.ImpellerExportType _bmExportOption;

        /// <summary>
        /// Export title, given its starting text in the constructor and replaceable through
        /// VistaCPDTitle.
        /// </summary>
        string _vistaCPDTitle;

        /// <summary>
        /// Input backing fields from here through _lengthDiffUser are not assigned in the
        /// constructor, so until a property setter runs they keep the language default for their
        /// type.
        /// </summary>
        Quantity _speed;

        Quantity _rho;

        Quantity _volflow;

        Quantity _head;

        Quantity _alphaIn;

        /// <summary>
        /// Plain ratio with no unit; the Spec on MerVelRatio declares the range 0.1 to 5.
        /// </summary>
        float _merVelRatio;

        /// <summary>
        /// Written both by the EffCorrel setter and by the EfficiencyOption setter, so whichever
        /// runs last decides its value.
        /// </summary>
        bool _effCorrel;

        /// <summary>
        /// Read by all four efficiency setters to decide which of the four efficiencies is taken
        /// from the caller and which is derived.
        /// </summary>
        EffType _efficiencyOption;

        /// <summary>
        /// User efficiencies are fractions, declared 0 to 1, not percentages.
        /// </summary>
        float _hydEffUser;

        float _volEffUser;

        float _mechEffUser;

        /// <summary>
        /// In every user-defined mode this stays tied to the product of the three others, rounded
        /// to three decimals; under Correlations it is stored independently.
        /// </summary>
        float _pumpEffUser;

        int _numVanes;

        VistaCPDOptionTypes.ShrLEBetaType _shrBeta1Opt;

        Quantity _beta1BladeShrUser;
        Quantity _incShrUser;
        Quantity _beta2Blade;
        Quantity _theta1MerShr;

        Quantity _hubInletDraft;
        float _minDiamFactor;
        float _shaftDiamRatio;
        float _thkRatio;
        TipDiamType _d2Opt;
        float _headCoeffUser;
        Quantity _d2User;
        VistaCPDOptionTypes.HubLEBetaType _hubBeta1Opt;
        Quantity _beta1BladeHubUser;
        Quantity _beta1BladeUser;
        Quantity _rakeUser;
        /// <summary>
        /// Volute section count; the constructor reads it before anything assigns it, so at that
        /// point it is 0.
        /// </summary>
        int _nSec;

        Quantity _thetaCR;
        bool _elliptic;
        bool _rectangular;
        float _aspectRatio;
        VistaCPDOptionTypes.VoluteType _voluteStyleOpt;
        /// <summary>
        /// Each flag is paired with the user value that follows it.
        /// </summary>
        bool _userDiamDiff;
        Quantity _diamDiffUser;
        bool _userLengthDiff;
        Quantity _lengthDiffUser;

        #region Calculated results

        /// <summary>
        /// Calculated results; the constructor sets each to zero with a fixed unit: lengths in mm,
        /// angles in degrees, velocities in m s^-1.
        /// </summary>
        Quantity _dShaft;
        Quantity _dEyeHub;
        Quantity _dEye;
        Quantity _thk;
        Quantity _d1Hub;
        Quantity _d1;
        Quantity _d1Shr;
        Quantity _beta1BladeHub;
        Quantity _beta1Blade;
        Quantity _beta1BladeShr;
        Quantity _cu1Hub;
        Quantity _cu1;
        Quantity _cu1Shr;
        Quantity _cm1Hub;
        Quantity _cm1;
        Quantity _cm1Shr;
        Quantity _u1Hub;
        Quantity _u1;
        Quantity _u1Shr;
        Quantity _w1Hub;
        Quantity _w1;
        Quantity _w1Shr;
        Quantity _beta1Hub;
        Quantity _beta1;
        Quantity _beta1Shr;
        Quantity _incHub;
        Quantity _inc;
        Quantity _incShr;
        Quantity _d2;
        Quantity _b2;
        Quantity _beta2;
        Quantity _w2;
        Quantity _alpha2;
        Quantity _c2;
        Quantity _cus;
        float _slipRatio;
        Quantity _u2;
        Quantity _cu2;
        float _hydEff;
        float _volEff;
        float _mechEff;
        float _pumpEff;
        Quantity _theta2;
        Quantity _hubThetaLE;
        Quantity _shrThetaLE;
        Quantity _rake;
        /// <summary>
        /// Beta control points keep X as a plain float and Y as an angle; the constructor puts four
        /// entries in each list.
        /// </summary>
        List<float> _hubBetaCtrlX;
        List<Quantity> _hubBetaCtrlY;
        List<float> _shrBetaCtrlX;
        List<Quantity> _shrBetaCtrlY;
        float _omegaS;
        float _ns;
        float _nq;
        float _nss;
        Quantity _powShaft;
        float _headCoeff;
        float _flowCoeff;
        float _ks;
        Quantity _npshr;
        float _diffRatio;
        /// <summary>
        /// Meridional control points for hub and shroud, four entries each in mm.
        /// </summary>
        List<Quantity> _hubCtrlX;
        List<Quantity> _hubCtrlY;
        List<Quantity> _shrCtrlX;
        List<Quantity> _shrCtrlY;
        Quantity _hubLE_X;
        Quantity _hubLE_Y;
        Quantity _shrLE_X;
        Quantity _shrLE_Y;
        Quantity _b3;
        Quantity _r3;
        Quantity _tongueClear;
        Quantity _tongueThk;
        /// <summary>
        /// Volute results hold one entry per section, with their count set by _nSec at
        /// construction.
        /// </summary>
        List<Quantity> _volA;
        List<Quantity> _volR;
        List<Quantity> _volRouter;
        List<Quantity> _rmajor;
        List<Quantity> _rminor;
        List<Quantity> _volHeight;
        List<Quantity> _volWidth;
        Quantity _areaDiff;
        Quantity _lengthDiff;
        Quantity _thetaDiff;
        Quantity _diamDiff;
        Quantity _heightDiff;

        #endregion

        /// <summary>
        /// Builds the entity inside the given container and zeroes all calculated results, so
        /// reading a result before any calculation gives a zero with a unit rather than a missing
        /// value.
        /// </summary>
        public VistaCPDBladeDesign(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Puts the entity into the default value of its state type.
            base.State = default(Melmedex.ProjectSchematic.State);
            // The title is a fixed padded text followed by the add-in's release value.
            _vistaCPDTitle = "Example Works Co.                                          Vista Centrifugal Pump Design " + TSBaseAddin.Release;

            // Each result starts at 0.0 in the unit it is later shown in, so a zero result still
            // carries a unit.
            _dShaft = new Quantity(0.0, "mm");
            _dEyeHub = new Quantity(0.0, "mm");
            _dEye = new Quantity(0.0, "mm");
            _thk = new Quantity(0.0, "mm");
            _d1Hub = new Quantity(0.0, "mm");
            _d1 = new Quantity(0.0, "mm");
            _d1Shr = new Quantity(0.0, "mm");
            _beta1BladeHub = new Quantity(0.0, "degree");
            _beta1Blade = new Quantity(0.0, "degree");
            _beta1BladeShr = new Quantity(0.0, "degree");
            _cu1Hub = new Quantity(0.0, "m s^-1");
            _cu1 = new Quantity(0.0, "m s^-1");
            _cu1Shr = new Quantity(0.0, "m s^-1");
            _cm1Hub = new Quantity(0.0, "m s^-1");
            _cm1 = new Quantity(0.0, "m s^-1");
            _cm1Shr = new Quantity(0.0, "m s^-1");
            _u1Hub = new Quantity(0.0, "m s^-1");
            _u1 = new Quantity(0.0, "m s^-1");
            _u1Shr = new Quantity(0.0, "m s^-1");
            _w1Hub = new Quantity(0.0, "m s^-1");
            _w1 = new Quantity(0.0, "m s^-1");
            _w1Shr = new Quantity(0.0, "m s^-1");
            _beta1Hub = new Quantity(0.0, "degree");
            _beta1 = new Quantity(0.0, "degree");
            _beta1Shr = new Quantity(0.0, "degree");
            _incHub = new Quantity(0.0, "degree");
            _inc = new Quantity(0.0, "degree");
            _incShr = new Quantity(0.0, "degree");
            _d2 = new Quantity(0.0, "mm");
            _b2 = new Quantity(0.0, "mm");
            _beta2 = new Quantity(0.0, "degree");
            _w2 = new Quantity(0.0, "m s^-1");
            _alpha2 = new Quantity(0.0, "degree");
            _c2 = new Quantity(0.0, "m s^-1");
            _cus = new Quantity(0.0, "m s^-1");
            _slipRatio = 0.0f;
            _u2 = new Quantity(0.0, "m s^-1");
            _cu2 = new Quantity(0.0, "m s^-1");
            _hydEff = 0.0f;
            _volEff = 0.0f;
            _mechEff = 0.0f;
            _pumpEff = 0.0f;
            _theta2 = new Quantity(0.0, "degree");
            _hubThetaLE = new Quantity(0.0, "degree");
            _shrThetaLE = new Quantity(0.0, "degree");
            _rake = new Quantity(0.0, "degree");
            _omegaS = 0.0f;
            _ns = 0.0f;
            _nq = 0.0f;
            _nss = 0.0f;
            // Shaft power is in kW and required NPSH in metres, unlike the mm lengths around them.
            _powShaft = new Quantity(0.0, "kW");
            _headCoeff = 0.0f;
            _flowCoeff = 0.0f;
            _ks = 0.0f;
            _npshr = new Quantity(0.0, "m");
            _diffRatio = 0.0f;

            // Fresh lists per instance, so two entities never share control-point storage.
            _hubCtrlX = new List<Quantity>();
            _hubCtrlY = new List<Quantity>();
            _shrCtrlX = new List<Quantity>();
            _shrCtrlY = new List<Quantity>();
            _hubBetaCtrlX = new List<float>();
            _hubBetaCtrlY = new List<Quantity>();
            _shrBetaCtrlX = new List<float>();
            _shrBetaCtrlY = new List<Quantity>();
            // Exactly four control points per curve; code that indexes these lists expects entries
            // 0 to 3 to exist.
            for (int point = 0; point < 4; point++)
            {
                _hubCtrlX.Add(new Quantity(0.0, "mm"));
                _hubCtrlY.Add(new Quantity(0.0, "mm"));
                _shrCtrlX.Add(new Quantity(0.0, "mm"));
                _shrCtrlY.Add(new Quantity(0.0, "mm"));
                _hubBetaCtrlX.Add(0.0f);
                _hubBetaCtrlY.Add(new Quantity(0.0, "degree"));
                _shrBetaCtrlX.Add(0.0f);
                _shrBetaCtrlY.Add(new Quantity(0.0, "degree"));
            }

            _hubLE_X = new Quantity(0.0, "mm");
            _hubLE_Y = new Quantity(0.0, "mm");
            _shrLE_X = new Quantity(0.0, "mm");
            _shrLE_Y = new Quantity(0.0, "mm");
            _b3 = new Quantity(0.0, "mm");
            _r3 = new Quantity(0.0, "mm");
            _tongueClear = new Quantity(0.0, "mm");
            _tongueThk = new Quantity(0.0, "mm");

            _volA = new List<Quantity>();
            _volR = new List<Quantity>();
            _volRouter = new List<Quantity>();
            _rmajor = new List<Quantity>();
            _rminor = new List<Quantity>();
            _volHeight = new List<Quantity>();
            _volWidth = new List<Quantity>();
            // _nSec is still 0 here, so the loop body does not run and all seven volute lists
            // start empty.
            for (int section = 0; section < _nSec; section++)
            {
                _volA.Add(new Quantity(0.0, "mm^2"));
                _volR.Add(new Quantity(0.0, "mm"));
                _volRouter.Add(new Quantity(0.0, "mm"));
                _rmajor.Add(new Quantity(0.0, "mm"));
                _rminor.Add(new Quantity(0.0, "mm"));
                _volHeight.Add(new Quantity(0.0, "mm"));
                _volWidth.Add(new Quantity(0.0, "mm"));
            }

            // Single-value diffuser results: area in mm^2, lengths in mm, angle in degrees.
            _areaDiff = new Quantity(0.0, "mm^2");
            _lengthDiff = new Quantity(0.0, "mm");
            _thetaDiff = new Quantity(0.0, "degree");
            _diamDiff = new Quantity(0.0, "mm");
            _heightDiff = new Quantity(0.0, "mm");
        }

        /// <summary>
        /// Persistent flag, default true, stored as given with no link to ImperialUnits or
        /// BMunitsOption.
        /// </summary>
        [Spec(Group = "General",
            Access = SpecAccess.ReadWrite, Usage = default(SpecUsage), Exposure = ExposureLevel.Advanced,
            IsPersistent = true, Default = true)]
        public bool SIunits
        {
            get { return this._siUnits; }
            set { _siUnits = value; }
        }

        /// <summary>
        /// Persistent flag, default false; setting it does not clear SIunits.
        /// </summary>
        [Spec(Group = "General",
            Access = SpecAccess.ReadWrite, Usage = default(SpecUsage), Exposure = ExposureLevel.Advanced,
            IsPersistent = true, Default = false)]
        public bool ImperialUnits
        {
            get { return this._imperialUnits; }
            set { _imperialUnits = value; }
        }

        /// <summary>
        /// BladeModeler units
        /// </summary>
        [Spec(Label = "BladeModeler units", Group = "General",
            Default =  VistaCPDOptionTypes.BMunitsType.Millimeter)]
        public VistaCPDOptionTypes.BMunitsType BMunitsOption
        {
            // Setter stores the option, then maps it to the units string: Millimeter gives "mm"
            // and Inch gives "in".
            get { return this._bmUnitsOption; }
            set { _bmUnitsOption = value;
            // Any other option value matches no case and leaves BMunits as it was.
            switch(_bmUnitsOption)
                {
                    case (VistaCPDOptionTypes.BMunitsType.Millimeter):
                    BMunits = "mm";
                    break;
                    case (VistaCPDOptionTypes.BMunitsType.Inch):
                    BMunits = "in";
                    break;
                }
            }
        }

        /// <summary>
        /// Impeller export type
        /// </summary>
        [Spec(Label = "Impeller export type", Group = "General",
            Default = VistaCPDOptionTypes.ImpellerExportType.Impeller)]
        
        public VistaCPDOptionTypes.ImpellerExportType BMExportOption
        {
            // Stored with no side effects.
            get { return this._bmExportOption; }
            set { _bmExportOption = value;
            }
        }

        /// <summary>
        /// Export-only member that persists; the title text comes from the constructor unless set
        /// here.
        /// </summary>
        [Spec(
        Group = "General",
        Access = SpecAccess.Export,
        Usage = default(SpecUsage),
        Exposure = ExposureLevel.Advanced,
        IsPersistent = true
        )]

        /// <summary>
        /// Title shown when exported.
        /// </summary>
        public string VistaCPDTitle
            {
            get { return this._vistaCPDTitle; }
            set { _vistaCPDTitle = value; }
        }

        
        #region General duty

        /// <summary>
        /// Declared default 1450 rev min^-1 with minimum 0; like the other duty inputs, the limits
        /// live only in the attribute and the setter stores the value as given.
        /// </summary>
        [Spec(Label = "Rotational speed", Group = "General duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        QuantityName = "Angular Velocity",
        Default = "1450.0 [rev min^-1]", Min = "0.0 [rev min^-1]"
        )]
        public Quantity Speed
        {
            get { return this._speed; }
            set { _speed = value; }
        }

        /// <summary>
        /// Declared minimum of 1 kg m^-3, default 1000 kg m^-3.
        /// </summary>
        [Spec(Label = "Density", Group = "General duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        QuantityName = "Density",
        Default = "1000.0 [kg m^-3]", Min = "1.0 [kg m^-3]"
        )]
        public Quantity Rho
        {
            get { return this._rho; }
            set { _rho = value; }
        }

        /// <summary>
        /// Declared minimum of 1.0e-5 m^3 hr^-1, so the declared range excludes zero flow.
        /// </summary>
        [Spec(Label = "Volume Flow Rate", Group = "General duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        QuantityName = "Volumetric Flow",
        Default = "280.0 [m^3 hr^-1]", Min = "1.0e-5 [m^3 hr^-1]"
        )]
        public Quantity VolFlow
        {
            get { return this._volflow; }
            set { _volflow = value; }
        }

        #endregion
        #region Impeller duty

        /// <summary>
        /// Head is a Length quantity in metres, default 20 m.
        /// </summary>
        [Spec(Label = "Head", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        QuantityName = "Length",
        Default = "20.0 [m]", Min = "0.0 [m]"
        )]
        public Quantity Head
        {
            get { return this._head; }
            set { _head = value; }
        }

        /// <summary>
        /// Angle declared between 5 and 175 degrees, default 90.
        /// </summary>
        [Spec(Label = "Inlet flow angle", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        QuantityName = "Angle",
        Default = "90.0 [degree]", Min = "5.0 [degree]",  Max = "175.0 [degree]"
        )]
        public Quantity AlphaIn
        {
            get { return this._alphaIn; }
            set { _alphaIn = value; }
        }

        /// <summary>
        /// Dimensionless ratio, default 1.10.
        /// </summary>
        [Spec(Label = "Meridional velocity ratio", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        Default = 1.10f, Min = 0.10f, Max = 5.0f
        )]
        public float MerVelRatio
        {
            get { return this._merVelRatio; }
            set { _merVelRatio = value; }
        }

        /// <summary>
        /// Flag to use efficiency correlations
        /// </summary>
        [Spec(Group = "Impeller duty",
        Access = SpecAccess.ReadWrite, Usage = default(SpecUsage), Exposure = ExposureLevel.Advanced,
        IsPersistent = true,
        Default = true    
        )]
        public bool EffCorrel
        {
            // Setting this directly does not change EfficiencyOption.
            get { return this._effCorrel; }
            set { _effCorrel = value; }
        }

        [Spec(Label = "Impeller efficiency", Group = "Impeller duty",
        Default = EffType.Correlations)]
        public VistaCPDOptionTypes.EffType EfficiencyOption
        {
            get { return this._efficiencyOption; }
            set
            {
                // Stores the option first; from then on the four efficiency setters below follow
                // the new mode.
                _efficiencyOption = value;
                switch(_efficiencyOption)
                {
                    // Only Correlations turns the correlation flag on; the four user-defined modes
                    // all turn it off.
                    case (EffType.Correlations):
                        _effCorrel = true;
                        break;

                    case (EffType.ImpPumpUserDefined):
                        _effCorrel = false;
                        break;

                    case (EffType.HydVolUserDefined):
                        _effCorrel = false;
                        break;

                    case (EffType.HydMechUserDefined):
                        _effCorrel = false;
                        break;

                    case (EffType.HydVolMechUserDefined):
                        _effCorrel = false;
                        break;
                        
                }
            }
        }

        [Spec(Label = "Hydraulic efficiency", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        Default = 0.874f, Min = 0.0f, Max = 1.0f
        )]
        public float HydEffUser
        {
            get { return this._hydEffUser; }
            set
            {
                // Under Correlations the value is stored as given; in the other modes one
                // efficiency is derived so that pump equals hydraulic times volumetric times
                // mechanical, rounded to three decimals.
                switch(_efficiencyOption)
                {
                    case (EffType.Correlations):
                        _hydEffUser = value;
                        break;

                    // The passed value is ignored and hydraulic is derived: pump 0.804, volumetric
                    // 0.97, mechanical 0.948 gives 0.804 / 0.91956 = 0.8743, rounded to 0.874.
                    case (EffType.ImpPumpUserDefined):
                        _hydEffUser = (float)System.Math.Round(_pumpEffUser/(_volEffUser * _mechEffUser), 3);
                        break;

                    // Hydraulic is taken and volumetric is derived; a zero divisor makes the float
                    // division give infinity, or NaN if pump is also 0, and that result is stored.
                    case (EffType.HydVolUserDefined):
                        _hydEffUser = value;
                        _volEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _mechEffUser), 3);
                        break;

                    // Hydraulic is taken and mechanical is rederived from pump, hydraulic and
                    // volumetric.
                    case (EffType.HydMechUserDefined):
                        _hydEffUser = value;
                        _mechEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _volEffUser), 3);
                        break;

                    // Hydraulic is taken and pump is derived as the product: 0.874 × 0.97 × 0.948
                    // = 0.8037, rounded to 0.804.
                    case (EffType.HydVolMechUserDefined):
                        _hydEffUser = value;
                        _pumpEffUser = (float)System.Math.Round(_hydEffUser *_volEffUser * _mechEffUser, 3);
                        break;
                }
            }
        }

        [Spec(Label = "Volumetric efficiency", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        Default = 0.97f, Min = 0.0f, Max = 1.0f
        )]
        public float VolEffUser
        {
            get { return this._volEffUser; }
            set {
                // Same scheme as HydEffUser: in each user-defined mode one efficiency is derived
                // from the other three.
                switch(_efficiencyOption)
                {
                    case (EffType.Correlations):
                        _volEffUser = value;
                        break;

                    case (EffType.HydVolUserDefined):
                        // In this mode volumetric is the derived value, so the passed value is
                        // ignored and recomputed from pump, hydraulic and mechanical.
                        _volEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _mechEffUser), 3); break;

                    // Volumetric is taken and hydraulic is rederived from it.
                    case (EffType.ImpPumpUserDefined):
                        _volEffUser = value;
                        _hydEffUser = (float)System.Math.Round(_pumpEffUser/(_volEffUser * _mechEffUser), 3);
                        break;

                    case (EffType.HydMechUserDefined):
                        _volEffUser = value;
                        _mechEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _volEffUser), 3);
                        break;

                    // Volumetric is taken and pump becomes the rounded product of the three.
                    case (EffType.HydVolMechUserDefined):
                        _volEffUser = value;
                        _pumpEffUser = (float)System.Math.Round(_hydEffUser *_volEffUser * _mechEffUser, 3);
                        break;
                }
            }
        }

        [Spec(Label = "Mechanical efficiency", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        Default = 0.948f, Min = 0.0f, Max = 1.0f
        )]
        public float MechEffUser
        {
            get { return this._mechEffUser; }
            set {
                // Mechanical efficiency follows the same mode table as the other efficiency
                // setters.
                switch(_efficiencyOption)
                {
                    case (EffType.Correlations):
                        _mechEffUser = value;
                        break;
                    // In this mode mechanical is the derived value, so the passed value is
                    // ignored.
                    case (EffType.HydMechUserDefined):
                        _mechEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _volEffUser), 3);
                        break;
                    // Mechanical is taken and hydraulic is rederived from pump, volumetric and
                    // mechanical.
                    case (EffType.ImpPumpUserDefined):
                        _mechEffUser = value;
                        _hydEffUser = (float)System.Math.Round(_pumpEffUser/(_volEffUser * _mechEffUser), 3);
                        break;
                    // Mechanical is taken and volumetric is rederived.
                    case (EffType.HydVolUserDefined):
                        _mechEffUser = value;
                        _volEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _mechEffUser), 3);
                        break;
                    case (EffType.HydVolMechUserDefined):
                        _mechEffUser = value;
                        _pumpEffUser = (float)System.Math.Round(_hydEffUser *_volEffUser * _mechEffUser, 3);
                        break;
                }
            }
        }

        [Spec(Label = "Pump efficiency", Group = "Impeller duty",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        Default = 0.804f, Min = 0.0f, Max = 1.0f
        )]
        public float PumpEffUser
        {
            get { return this._pumpEffUser; }
            set {
                // Pump efficiency is taken from the caller in three of the four user-defined modes
                // and derived only in HydVolMechUserDefined.
                switch(_efficiencyOption)
                {
                    case (EffType.Correlations):
                        _pumpEffUser = value;
                        break;
                    // The passed value is ignored and pump is recomputed as the rounded product.
                    case  (EffType.HydVolMechUserDefined): 
                        _pumpEffUser = (float)System.Math.Round(_hydEffUser * _volEffUser * _mechEffUser, 3);
                        break;
                    // Pump is taken and hydraulic is rederived, for example 0.804 / (0.97 × 0.948)
                    // = 0.874.
                    case (EffType.ImpPumpUserDefined): _pumpEffUser = value;
                        _hydEffUser = (float)System.Math.Round(_pumpEffUser/(_volEffUser * _mechEffUser), 3);
                        break;
                    // Pump is taken and volumetric is rederived from pump, hydraulic and
                    // mechanical.
                    case (EffType.HydVolUserDefined): _pumpEffUser = value;
                        _volEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _mechEffUser), 3);
                        break;
                    // Pump is taken and mechanical is rederived from pump, hydraulic and
                    // volumetric.
                    case (EffType.HydMechUserDefined): _pumpEffUser = value;
                        _mechEffUser = (float)System.Math.Round(_pumpEffUser/(_hydEffUser * _volEffUser), 3);
                        break;
                }
            }
        }

         #endregion

        #region Impeller geometry

        [Spec(Label = "Number of vanes", Group = "Impeller geometry",
        Access = SpecAccess.ReadWrite,
        Usage = default(SpecUsage),
        IsPersistent = true,
        Default = 6, Min = 3
        )]
        public int NumVanes
        {
            // Declared minimum of 3 vanes, default 6; the setter stores the value as given.
            get { return this._numVanes; }
            set { _numVanes = value; }
        }


        [Spec(Label = "Shroud LE blade angle", Group = "Impeller geometry",
            Access = SpecAccess.ReadWrite,
            Usage = default(SpecUsage),
            IsPersistent = true,
            Default = VistaCPDOptionTypes.ShrLEBetaType.UserDefined)]
        public VistaCPDOptionTypes.ShrLEBetaType ShrBeta1Opt
        {
            // Stores the shroud leading-edge angle option with no side effects, default
            // UserDefined.
            get { return this._shrBeta1Opt; }
            set { _shrBeta1Opt = value; }
        }

        #endregion


    }
}
