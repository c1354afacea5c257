/*
 * Holds the inputs and results of an axial fan analysis cell and turns the results into
 * blade-geometry export files. Update first reconciles the single upstream design connection
 * through FindUpstreamProperties. It then copies the design inputs out of the provider's transfer
 * data into this object's properties, runs the fan engine's Meanline, Design and Analysis steps,
 * and writes performance, meridional, span, edge, thickness and blade-angle results back through
 * the project. WriteBGIFile and WriteJScript read only those stored results, so they depend on a
 * successful Update made with the same IGV and OGV settings. Lengths are stored in metres and
 * converted at export time to the unit chosen by BMunitsOption, while IGV and OGV decide which
 * rows are emitted and which list index belongs to each row.
 */
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.AFDGUI;
using Melmedex.TurboSystem.TSBase;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Utilities;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using static Melmedex.TurboSystem.VistaCommonTools.VistaAFDAnalysisOptionTypes;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;


namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Registers the class with the data model under the entity name VistaAFDAnalysis, exposes all
    /// of its members, and hands member applicability to
    /// VistaAFDAnalysisMemberApplicabilityHandler; the container type string names the add-in cell
    /// that owns instances of this object.
    /// </summary>
    [DataEntity("VistaAFDAnalysis", MemberApplicabilityHandler = typeof(VistaAFDAnalysisMemberApplicabilityHandler), Exposure = ExposureLevel.All, JournalVariableName = "vistaAFDAnalysisProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis")]
    public class VistaAFDAnalysis : VistaToolsDataObject, IVistaAFDAnalysis, IVistaToolsExport
    {
        // Key and GUID for each connection upstream to a Design cell
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, Guid> DesignDataConnections;

        /// <summary>
        /// Backing field for SIunits. Update overwrites it from the design transfer data, and after
        /// that it decides whether Power, Torque, Pdyn and PdynPipe are stored in kW, N m and Pa or
        /// in HP, ftlb and psi.
        /// </summary>
        private bool _siUnits;

        private bool _imperialUnits;

        /// <summary>
        /// Unit text passed to Quantity.GetConvertedValue by both export writers and upper-cased
        /// into the GeometryUnits line of the blade file. The BMunitsOption setter is the only code
        /// in this class that assigns it, so change the option rather than this field or the two
        /// drift apart.
        /// </summary>
        [Spec(Group = "Export options", Access = SpecAccess.ReadOnly, IsPersistent = true, Default = "mm")]
        public string BMunits;
        /// <summary>
        /// Enum choice behind BMunits. Its integer value is also written verbatim into the
        /// generated script's setUnits call, so the order of the enum members directly changes what
        /// that script receives.
        /// </summary>
        private BMunitsType _bmunitsOption;

        /// <summary>
        /// Editor title text; the constructor builds a default from a fixed label plus
        /// TSBaseAddin.Release, and SetEditorTitle rebuilds it with the caller's title in front.
        /// </summary>
        private string _vistaAFDTitle;

        // 0 = No IGV, 1 = With IGV
        private bool _igv;

        // 0 = No OGV, 1 = With OGV
        private bool _ogv;

        // Operating conditions.  These must be assigned before calling Design and Analysis
        // Note : Always operate in SI units and in absolutes e.g. model is designed with this speed
        // with respect to inlet flow angle, this speed must be used to get flow coefficient correct when
        // doing an analysis
        private Quantity _omega;
        /// <summary>
        /// Like _omega, this and the following operating inputs are replaced on every Update that
        /// finds non-empty transfer data, so values edited on this cell alone are overwritten by
        /// the design cell's values on the next run.
        /// </summary>
        private Quantity _massFlow;
        private Quantity _stagPressure;
        private Quantity _stagTemp;
        private Quantity _headRise;
        /// <summary>
        /// Stored as a plain fraction, limited to 0..1 by its Spec rather than by the setter, and
        /// passed unchanged to the aerodynamics constructor as the efficiency estimate, separate
        /// from the computed Eta.
        /// </summary>
        private float _etaInput; //Estimated efficiency;

        /// <summary>
        /// Converted to degrees before it reaches the engine, and also handed out unconverted by
        /// TFInputData as the inlet swirl angle.
        /// </summary>
        private Quantity _alpha1; // Nomainal exit angle from IGV in degrees or used as estimate of vortex rotation
        /// <summary>
        /// Converted to degrees for the engine like _alpha1; TFInputData does not include it.
        /// </summary>
        private Quantity _alpha3; // Nomainal exit angle from OGV in degrees (take short cut for meanline)

        /// <summary>
        /// Forwarded unchanged to the aerodynamics constructor; the 0..1 limit exists only in the
        /// Spec attribute of MixLoss.
        /// </summary>
        private float _mixLoss; // Loss coefficient (700.0*El/(0.5*v3md^2))  e.g. used to calibrate for accuracy
        /// <summary>
        /// Passed to the engine under the local name HubVeleff in Update; no conversion or clamping
        /// happens in this class.
        /// </summary>
        private float _hubVelFactor; // Factor in method of determining hub meridional velocity

        private float _hubLoadParam; // Is a switch to preset typical hub values of load or m
                                          // markers.  As at 2005 no calibrated method at low incidence to ascertain
                                          // individual shape and therefore incidence. So use this switch to preset
                                          // values

        private Quantity _diameter; //Input value of outside or rotor tip diameter

        /// <summary>
        /// Dimensionless values in 0..1 per their Spec ranges, sent with the diameter in metres to
        /// the geometry constructor; neither setter checks one ratio against the other.
        /// </summary>
        private float _htrIn; // Hub/tip ratio at rotor inlet
        private float _htrOut; // Hub/tip ratio at rotor outlet

        ///IGV Aspect and solidity ratios
        private float _ratioIGV; // Is the ratio of chord to pitch (solidity) for the IGV
        /// <summary>
        /// Input count limited to 3..100 by its Spec. The counts the exports actually write come
        /// back from the engine in NMain, not from these fields.
        /// </summary>
        private int _vanesIGV; // Number of profiles at a streamline
        private float _trimIGV; // Trim factor is the ratio of large to small radii on the ellipse verender to define the camberline and used as an artificial means to vary the profile area.

        ///Rotor Aspect and solidity ratios
        private float _ratioRotor; // Is the ratio of chord to pitch (solidity) for the Impeller
        /// <summary>
        /// All three rows' ratio, vane and trim values are always sent to the geometry constructor,
        /// even when IGV or OGV is false; the engine receives the flags alongside them.
        /// </summary>
        private int _vanesRotor; // Number of profiles at a streamline
        private float _trimRotor; // Trim factor is the ratio of large to small radii on the ellipse verender to define the camberline and used as an artificial means to vary the profile area.

        /// OGV Aspect and solidity ratios
        private float _ratioOGV; // Is the ratio of chord to pitch (solidity) for the OGV
        /// <summary>
        /// OGV counterpart of the vane counts; like the others it is copied from the design
        /// transfer data on each Update.
        /// </summary>
        private int _vanesOGV; // Number of profiles at a streamline
        private float _trimOGV; // Trim factor is the ratio of large to small radii on the ellipse verender to define the camberline and used as an artificial means to vary the profile area.

        //Convergence process, change them if necessary
        private int _innerIter; // To improve convergence with higher hub/tip ratio
        /// <summary>
        /// Both loop counts are copied from the design transfer data in Update, unlike the Sc90
        /// settings below, which keep this cell's own values.
        /// </summary>
        private int _outerIter; // To improve convergence with higher hub/tip ratio

        // Solver controls, read the SC90 user manual before fiddling with these
        private int _sc90MaxIter; //tol and ord can be increased to tighten tolerance
        /// <summary>
        /// Range 0.00001..0.1 per its Spec; forwarded together with the maximum iterations and
        /// relaxation factor to the control constructor.
        /// </summary>
        private float _sc90Tol;
        /// <summary>
        /// Range 0.05..1 per its Spec; passed unchanged as the last control constructor argument.
        /// </summary>
        private float _sc90Relax; // Relaxation factor to improve solver robustness;

        // The blade types one can export: IGV (0), rotor (1), OGV (2)
        private int _blade;

        // Blade Export
        private BladeType _bladeOption;

        // Span Layer 25% on/off
        private bool _layer1;

        // Span Layer 50% on/off
        private bool _layer2;

        // Span Layer 75% on/off
        private bool _layer3;

        //Output values
        //Torque Equations Torque
        private Quantity _power = new Quantity(0.0, "kW");

        /// <summary>
        /// Output fields start at zero, except the two maximum-loading values which start at one,
        /// and keep those values until Update writes results through the project.
        /// </summary>
        private Quantity _torque = new Quantity(0.0, "N m");
        private Quantity _pdyn = new Quantity(0.0, "Pa");
        private Quantity _pdynPipe = new Quantity(0.0, "Pa");
        /// <summary>
        /// Efficiencies are plain floats taken straight from the engine's throughflow results, with
        /// no unit attached or conversion applied.
        /// </summary>
        private float _eta = 0f;
        private float _etaTT = 0f;
        private float _etaTS = 0f;
        private float _etaTSPipe = 0f;       

        /// IGV Hub and mean line ouputs
        private Quantity _devIGVMean = new Quantity(0.0, "degree");
        /// <summary>
        /// Only written when IGV is true, so after a run without an IGV these keep whatever an
        /// earlier run stored.
        /// </summary>
        private Quantity _devIGVHub = new Quantity(0.0, "degree");

        ///Rotor Hub and mean line ouputs
        private float _phiMean = 0f;
        private float _loadMean = 0f;
        /// <summary>
        /// Defaults to 1 rather than 0; Update replaces it from the engine's aerodynamic results
        /// object, not from the throughflow tables that supply the neighbouring rotor values.
        /// </summary>
        private float _maxLoadMean = 1f;
        private float _deHallerRotMean = 0f;
        private Quantity _devRotMean = new Quantity(0.0, "degree");
        private float _dfRotMean = 0f;
        private Quantity _alphaRotMean = new Quantity(0.0, "degree");
        /// <summary>
        /// Hub-side rotor values mirror the mean-line ones above; Update reads them from column 0
        /// of the same tables where the mean values use column 2.
        /// </summary>
        private float _phiHub = 0f;
        private float _loadHub = 0f;
        private float _maxLoadHub = 1f;
        private float _deHallerRotHub = 0f;
        private Quantity _devRotHub = new Quantity(0.0, "degree");
        private float _dfRotHub = 0f;
        private Quantity _alphaRotHub = new Quantity(0.0, "degree");

        /// OGV Hub and mean line ouputs
        private float _deHallerOGVMean = 0f;
        /// <summary>
        /// OGV outputs are only written when OGV is true, so with no OGV they keep earlier values.
        /// </summary>
        private Quantity _devOGVMean = new Quantity(0.0, "degree");
        private float _dfOGVMean = 0f;
        private Quantity _alphaOGVMean = new Quantity(0.0, "degree");
        private float _deHallerOGVHub = 0;
        private Quantity _devOGVHub = new Quantity(0.0, "degree");
        private float _dfOGVHub = 0f;
        private Quantity _alphaOGVHub = new Quantity(0.0, "degree");

        // For Meridional
        //1D array filled with coordinates to describe the casing and centerbody contours, unit is [m]
        private List<Quantity> _hubX = new List<Quantity>();
        /// <summary>
        /// Update fills each contour list with exactly 12 points in metres. The exports use hub
        /// points 0, 5, 6 and 11 and shroud points 0 and 11, so any list shorter than 12 makes an
        /// export throw.
        /// </summary>
        private List<Quantity> _hubY = new List<Quantity>();
        private List<Quantity> _shrX = new List<Quantity>();
        private List<Quantity> _shrY = new List<Quantity>();


        // For Span
        //0  | 1  | 2 row - no of blades in each row
        private List<int> _nMain = new List<int>() { 0, 0, 0 };

        //0 | .25 | .5 | .75 | 1.0  columns- the span fractions at each streamline
        private List<float> _span = new List<float>() { 0f, 0f, 0f, 0f , 0f};

        //For IGV
        //these are the x and y coordinates of the leading and trailing edge of a blade
        //The x coordinate is a percentage of the meridional distance,
        //           and the y is a radial distance
        private List<Quantity> _igvLeadingX = new List<Quantity>();
        /// <summary>
        /// Five entries per list after Update, one per streamline; the script constraints pin index
        /// 0 to the hub line and index 4 to the shroud line.
        /// </summary>
        private List<Quantity> _igvLeadingY = new List<Quantity>();
        private List<Quantity> _igvTrailingX = new List<Quantity>();
        private List<Quantity> _igvTrailingY = new List<Quantity>();

        // Blade lean angle, currently this is done in VISTA model
        private List<float> _igvThetaLE = new List<float>();
        //These are the thickness parameters the x is a percentage of the meridian distance
        //and the y is the thickness in meters
        private List<float> _igvHubThickX = new List<float>();
        /// <summary>
        /// Twenty-one points per surface after Update; the X list holds plain floats while Y is a
        /// length in metres converted to BMunits at export time.
        /// </summary>
        private List<Quantity> _igvHubThickY = new List<Quantity>();
        private List<float> _igvShrThickX = new List<float>();
        private List<Quantity> _igvShrThickY = new List<Quantity>();

        //For Rotor
        //these are the x and y coordinates of the leading and trailing edge of a blade
        //The x coordinate is a percentage of the meridional distance,
        //           and the y is a radial distance
        private List<Quantity> _rotorLeadingX = new List<Quantity>();
        /// <summary>
        /// Rotor edge lists are always filled by Update, whatever the IGV and OGV flags, because
        /// every configuration writes a rotor.
        /// </summary>
        private List<Quantity> _rotorLeadingY = new List<Quantity>();
        private List<Quantity> _rotorTrailingX = new List<Quantity>();
        private List<Quantity> _rotorTrailingY = new List<Quantity>();

        // Blade lean angle, currently this is done in VISTA model
        private List<float> _rotorThetaLE = new List<float>();
        //These are the thickness parameters the x is a percentage of the meridian distance
        //and the y is the thickness in meters
        private List<float> _rotorHubThickX = new List<float>();
        /// <summary>
        /// Rotor thickness tables follow the same 21-point layout as the IGV ones and are exported
        /// for the rotor row in both writers.
        /// </summary>
        private List<Quantity> _rotorHubThickY = new List<Quantity>();
        private List<float> _rotorShrThickX = new List<float>();
        private List<Quantity> _rotorShrThickY = new List<Quantity>();

        //For OGV
        //these are the x and y coordinates of the leading and trailing edge of a blade
        //The x coordinate is a percentage of the meridional distance,
        //           and the y is a radial distance
        private List<Quantity> _ogvLeadingX = new List<Quantity>();
        /// <summary>
        /// Filled only when OGV is true; otherwise they stay empty or hold an earlier run's points.
        /// </summary>
        private List<Quantity> _ogvLeadingY = new List<Quantity>();
        private List<Quantity> _ogvTrailingX = new List<Quantity>();
        private List<Quantity> _ogvTrailingY = new List<Quantity>();

        // Blade lean angle, currently this is done in VISTA model
        private List<float> _ogvThetaLE = new List<float>();
        //These are the thickness parameters the x is a percentage of the meridian distance
        //and the y is the thickness in meters
        private List<float> _ogvHubThickX = new List<float>();
        /// <summary>
        /// OGV thickness tables are only refreshed when OGV is true, like the edge lists above.
        /// </summary>
        private List<Quantity> _ogvHubThickY = new List<Quantity>();
        private List<float> _ogvShrThickX = new List<float>();
        private List<Quantity> _ogvShrThickY = new List<Quantity>();

        // For blade angles= &Betas
        private List<List<float>> _bladeBetaInlet = new List<List<float>>();
        /// <summary>
        /// Both angle lists hold three rows of five values after Update. As the exports read them,
        /// row 0 belongs to the IGV when one exists and to the rotor otherwise, with later rows
        /// shifted the same way.
        /// </summary>
        private List<List<float>> _bladeBetaExit = new List<List<float>>();

        // SI units (true) or BI units (false)
        [Spec(Group = "General", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
        public bool SIunits
        {
            // Plain pass-through. Update sets it from the design data before any output is
            // written, so the unit branches in Update follow the design cell's setting, not an
            // edit made here.
            get { return _siUnits; }
            set { _siUnits = value; }
        }

        /// <summary>
        /// Stored and persisted, but Update does not copy it from the design data and none of the
        /// output unit choices below read it.
        /// </summary>
        [Spec(Group = "General", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, IsPersistent = true, Default = false)]
        public bool ImperialUnits
        {
            get { return _imperialUnits; }
            set { _imperialUnits = value; }
        }

        // Option box for deciding which length units to use for BladeGen/CFD-Post/CurveTool
        [Spec(Label = "BladeModeler units", Group = "Export options", Default = BMunitsType.mm, Exposure = ExposureLevel.All)]
        public BMunitsType BMunitsOption
        {
            // Returns the enum as last set; BMunits is not recomputed here, so reading it relies
            // on the setter having run.
            get { return _bmunitsOption; }
            set
            {
                _bmunitsOption = value;
                // Keeps BMunits in step with the chosen option. A value outside the five cases
                // leaves BMunits unchanged. For example InE sets "in", which the blade file writes
                // as GeometryUnits=IN.
                switch (_bmunitsOption)
                {
                    case BMunitsType.mm:
                        BMunits = "mm";
                        break;
                    case BMunitsType.cm:
                        BMunits = "cm";
                        break;
                    case BMunitsType.InE:
                        BMunits = "in";
                        break;
                    case BMunitsType.ft:
                        BMunits = "ft";
                        break;
                    case BMunitsType.m:
                        BMunits = "m";
                        break;
                }
            }
        }

        // Job Title
        [Spec(Group = "General", Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true)]
        public string VistaAFDTitle
        {
            get { return _vistaAFDTitle; }
            set { _vistaAFDTitle = value; }
        }

        // Type of machine to model
        [Spec(Group = "Machine configuration", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
        public bool IGV
        {
            // Decides whether IGV outputs are written in Update and whether either export emits an
            // IGV row; it also shifts which NMain and blade-angle index the rotor and OGV read.
            get { return _igv; }
            set { _igv = value; }
        }

        [Spec(Group = "Machine configuration", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
        public bool OGV
        {
            // Controls OGV output writing in Update and OGV rows in both exports; unlike IGV it
            // does not shift any other row's index.
            get { return _ogv; }
            set { _ogv = value; }
        }

        // Operating conditions.  These must be assigned before calling Design and Analysis
        // Note : Always operate in SI units and in absolutes e.g. model is designed with this speed
        // with respect to inlet flow angle, this speed must be used to get flow coefficient correct when
        // doing an analysis
        // Omega input always specified in RPM (CCD wants in rad/sec units)
        [Spec(Label = "Rotational speed", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Angular Velocity", Min = "0.0 [rev min^-1]", Default = "2880.0 [rev min^-1]")]
        public Quantity Omega
        {
            // The engine receives this converted to rev min^-1, so a value held in rad s^-1 is
            // converted before use; TFInputData hands out the stored Quantity without conversion.
            get { return _omega; }
            set { _omega = value; }
        }

        /// <summary>
        /// The setter performs no range check; the Min of 0 exists only in the Spec attribute.
        /// Update converts the value to kg s^-1 for the engine, so the default 6.0 kg s^-1 is
        /// passed as 6.
        /// </summary>
        [Spec(Label = "Mass flow rate", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]", Default = "6.0 [kg s^-1]")]
        public Quantity MassFlow
        {
            get { return _massFlow; }
            set { _massFlow = value; }
        }

        /// <summary>
        /// Converted to Pa before reaching the engine, so the default 100 kPa becomes 100000.
        /// </summary>
        [Spec(Label = "Inlet stagnation pressure", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Pressure", Min = "0.0 [kPa]", Default = "100.0 [kPa]")]
        public Quantity StagPressure
        {
            get { return _stagPressure; }
            set { _stagPressure = value; }
        }

        /// <summary>
        /// Converted to K for the engine; the default 288 K is passed as 288.
        /// </summary>
        [Spec(Label = "Inlet stagnation temperature", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Temperature", Min = "0.0 [K]", Default = "288.0 [K]")]
        public Quantity StagTemp
        {
            get { return _stagTemp; }
            set { _stagTemp = value; }
        }

        /// <summary>
        /// Converted to Pa for the engine; the default 1000 Pa is passed as 1000.
        /// </summary>
        [Spec(Label = "Total head rise", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Pressure", Min = "0.0 [Pa]", Default = "1000.0 [Pa]")]
        public Quantity HeadRise
        {
            get { return _headRise; }
            set { _headRise = value; }
        }


        /// <summary>
        /// A plain fraction with no conversion; it feeds the engine's estimate, while the computed
        /// efficiency is written later to Eta.
        /// </summary>
        [Spec(Label = "Efficiency estimate", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 0.85f)]
        public float EtaInput
        {
            get { return _etaInput; }
            set { _etaInput = value; }
        }

        /// <summary>
        /// Held as an angle Quantity and converted to degrees for the engine; the -90..90 limits
        /// live only in the Spec.
        /// </summary>
        [Spec(Label = "IGV Exit Angle", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Angle", Min = "-90.0 [degree]", Max = "90.0 [degree]", Default = "0.0 [degree]")]
        public Quantity Alpha1
        {
            get { return _alpha1; }
            set { _alpha1 = value; }
        }


        /// <summary>
        /// Converted to degrees for the engine like Alpha1; no check ties it to Alpha1.
        /// </summary>
        [Spec(Label = "OGV Exit Angle", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Angle", Min = "-90.0 [degree]", Max = "90.0 [degree]", Default = "0.0 [degree]")]
        public Quantity Alpha3
        {
            get { return _alpha3; }
            set { _alpha3 = value; }
        }

        /// <summary>
        /// Forwarded as a float in 0..1 per its Spec; the setter applies no clamp.
        /// </summary>
        [Spec(Label = "Downstream mixing losses", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 0.25f)]
        public float MixLoss
        {
            get { return _mixLoss; }
            set { _mixLoss = value; }
        }

        /// <summary>
        /// Passed unchanged to the aerodynamics constructor; the 0..1 range comes only from the
        /// Spec.
        /// </summary>
        [Spec(Label = "Hub velocity deficit factor", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 1f)]
        public float HubVelFactor
        {
            get { return _hubVelFactor; }
            set { _hubVelFactor = value; }
        }

        /// <summary>
        /// Passed unchanged to the aerodynamics constructor as the last aerodynamic input.
        /// </summary>
        [Spec(Label = "Hub loading parameter", Group = "Aerodynamic inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 1f)]
        public float HubLoadParam
        {
            get { return _hubLoadParam; }
            set { _hubLoadParam = value; }
        }


        // Dimensions of machine and blades
        // Outside diamter

        [Spec(Label = "Outer diameter", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, QuantityName = "Length", Min = "0.0 [m]", Max = "100.0 [m]", Default = "0.5 [m]")]
        public Quantity Diameter
        {
            // Converted to metres for the geometry constructor and returned unconverted as
            // RefDiameter by TFInputData; a 0.5 m diameter is passed as 0.5.
            get { return _diameter; }
            set { _diameter = value; }
        }

        // Hub ratio at IGV
        // Ratio only as diameters assumed constant
        [Spec(Label = "Hub/tip rotor inlet", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 0.6f)]
        public float HtrIn
        {
            get { return _htrIn; }
            set
            {
                // Assigned without any check against HtrOut or the 0..1 range given in the Spec.
                _htrIn = value;
            }
        }

        /// <summary>
        /// Sent to the geometry constructor right after HtrIn; the setter stores any value it is
        /// given.
        /// </summary>
        [Spec(Label = "Hub/tip rotor outlet", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0f, Max = 1f, Default = 0.6f)]
        public float HtrOut // Hub ratio at rotor outlet
        {
            get { return _htrOut; }
            set { _htrOut = value; }
        }

        // For projected blades, the x-section 
        // is that viewed by a local meridional observer

        // Aspect ratio of IGV 
        // Use the inlet no. of vanes to reflect aspect ratio
        [Spec(Label = "IGV aspect ratio", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.5f, Max = 10f, Default = 3f)]
        public float RatioIGV
        {
            // Forwarded unchanged to the geometry constructor in the first of its three ratio
            // arguments, followed by the rotor and OGV ratios.
            get { return _ratioIGV; }
            set { _ratioIGV = value; }
        }

        // Total no. of vanes at a streamline
        [Spec(Label = "IGV, number of vanes", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 3, Max = 100, Default = 20)]
        public int VanesIGV
        {
            // Integer input; the Spec bounds of 3..100 are not rechecked when Update parses the
            // value from the transfer data.
            get { return _vanesIGV; }
            set { _vanesIGV = value; }
        }

        // Required profile area at different streamlines
        [Spec(Label = "IGV profile trim", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.2f, Max = 1.8f, Default = 1f)]
        public float TrimIGV
        {
            // Trim values are limited to 0.2..1.8 by the Spec and passed unchanged to the geometry
            // constructor after the three ratios.
            get { return _trimIGV; }
            set { _trimIGV = value; }
        }

        /// <summary>
        /// Rotor ratio, passed in the second ratio slot of the geometry constructor.
        /// </summary>
        [Spec(Label = "Rotor aspect ratio", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.5f, Max = 10f, Default = 3f)]
        public float RatioRotor
        {
            get { return _ratioRotor; }
            set { _ratioRotor = value; }
        }

        /// <summary>
        /// Rotor vane count, passed in the second vane slot of the geometry constructor.
        /// </summary>
        [Spec(Label = "Rotor, number of vanes", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 3, Max = 100, Default = 20)]
        public int VanesRotor
        {
            get { return _vanesRotor; }
            set { _vanesRotor = value; }
        }

        [Spec(Label = "Rotor profile trim", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.2f, Max = 1.8f, Default = 1f)]
        public float TrimRotor
        {
            get { return _trimRotor; }
            set { _trimRotor = value; }
        }

        /// <summary>
        /// OGV ratio; still sent to the engine when OGV is false, since the constructor takes all
        /// three rows.
        /// </summary>
        [Spec(Label = "OGV aspect ratio", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.5f, Max = 10f, Default = 3f)]
        public float RatioOGV
        {
            get { return _ratioOGV; }
            set { _ratioOGV = value; }
        }

        [Spec(Label = "OGV, number of vanes", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 3, Max = 100, Default = 20)]
        public int VanesOGV
        {
            get { return _vanesOGV; }
            set { _vanesOGV = value; }
        }

        /// <summary>
        /// OGV trim, the last of the three trim arguments.
        /// </summary>
        [Spec(Label = "OGV profile trim", Group = "Geometry inputs", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.2f, Max = 1.8f, Default = 1f)]
        public float TrimOGV
        {
            get { return _trimOGV; }
            set { _trimOGV = value; }
        }

        // Hub stream-thickness iterations (++ po copied to po2)
        [Spec(Label = "Inner loop iterations", Group = "Solver controls", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 1, Max = 30, Default = 1)]
        public int InnerIter
        {
            // Range 1..30 per its Spec; Update copies it from the transfer data and hands it first
            // to the control constructor.
            get { return _innerIter; }
            set { _innerIter = value; }
        }

        // Shroud stream-thickness iterations, loop and relaxation repeated 
        // outiter times for each required flow path layer
        [Spec(Label = "Outer loop iterations", Group = "Solver controls", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 1, Max = 30, Default = 3)]
        public int OuterIter
        {
            // Range 1..30 per its Spec; passed second to the control constructor.
            get { return _outerIter; }
            set { _outerIter = value; }
        }

        // Solver controls
        [Spec(Label = "Max solver iterations", Group = "Solver controls", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 1, Max = 100000, Default = 5000)]
        public int Sc90MaxIter
        {
            // Not refreshed from the design data, so each analysis cell keeps its own Sc90 limits
            // between runs.
            get { return _sc90MaxIter; }
            set { _sc90MaxIter = value; }
        }

        [Spec(Label = "Solver tolerance", Group = "Solver controls", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.00001f, Max = 0.1f, Default = 0.001f)]
        public float Sc90Tol
        {
            // This cell's own tolerance, passed as the fourth control argument.
            get { return _sc90Tol; }
            set { _sc90Tol = value; }
        }


        [Spec(Label = "Solver relaxation factor", Group = "Solver controls", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Min = 0.05f, Max = 1f, Default = 0.5f)]
        public float Sc90Relax
        {
            // This cell's own relaxation factor, passed as the last control argument.
            get { return _sc90Relax; }
            set { _sc90Relax = value; }
        }

        /// <summary>
        /// Integer row selector read by WriteBGIFile's switch statements: 0 IGV, 1 rotor, 2 OGV.
        /// BladeOption sets it; a value outside 0..2 makes those switches write nothing for the
        /// row-specific parts.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input, IsPersistent = true, Default = 1)]
        public int Blade
        {
            get { return _blade; }
            set { _blade = value; }
        }

        // Export - Blade Type Selection
        [Spec(Label = "Blade to Export (BladeGen)", Group = "Export options", Default = BladeType.Rotor, Exposure = ExposureLevel.All)]
        public BladeType BladeOption
        {
            get { return _bladeOption; }
            set
            {
                // Stores the enum first so the getter matches, then maps it to Blade so the blade
                // file writer sees the same row; Update resets the option to Rotor when the chosen
                // stator row does not exist.
                _bladeOption = value;
                switch (_bladeOption)
                {
                    case BladeType.IGV:
                        Blade = 0;
                        break;
                    case BladeType.Rotor:
                        Blade = 1;
                        break;
                    case BladeType.OGV:
                        Blade = 2;
                        break;
                }
            }
        }

        [Spec(Label = "Span: 0.25", Group = "Export options", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Default = true)]
        public bool Layer1
        {
            // Each of Layer1..Layer3 switches one intermediate span layer in the exports; the hub
            // and shroud layers are always on because the jsplanes list holds true at both ends.
            get { return _layer1; }
            set { _layer1 = value; }
        }

        [Spec(Label = "Span: 0.5", Group = "Export options", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Default = true)]
        public bool Layer2
        {
            get { return _layer2; }
            set { _layer2 = value; }
        }

        [Spec(Label = "Span: 0.75", Group = "Export options", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Input,
            IsPersistent = true, Default = true)]
        public bool Layer3
        {
            get { return _layer3; }
            set { _layer3 = value; }
        }

        // Performance
        [Spec(Label = "Power", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Power")]
        public Quantity Power
        {
            // Stored in kW or HP depending on SIunits at the time of Update, so readers should use
            // the Quantity's own unit rather than assume one.
            get { return _power; }
            set { _power = value; }
        }

        [Spec(Label = "Torque", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Torque")]
        public Quantity Torque
        {
            // Stored in N m when SIunits is true and converted to ftlb otherwise.
            get { return _torque; }
            set { _torque = value; }
        }

        [Spec(Label = "Outlet dynamic pressure", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Pressure")]
        public Quantity Pdyn
        {
            // Stored in Pa with SIunits and in psi otherwise, like PdynPipe.
            get { return _pdyn; }
            set { _pdyn = value; }
        }

        [Spec(Label = "Downstream dynamic pressure", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Pressure")]
        public Quantity PdynPipe
        {
            get { return _pdynPipe; }
            set { _pdynPipe = value; }
        }

        [Spec(Label = "Aerodynamic efficiency", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float Eta
        {
            // Receives the engine's adiabatic efficiency field as a plain fraction.
            get { return _eta; }
            set { _eta = value; }
        }

        // System efficiencies
        [Spec(Label = "System efficiency (t-t)", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float EtaTT
        {
            // System efficiencies are copied from the engine as plain fractions, one property per
            // engine field.
            get { return _etaTT; }
            set { _etaTT = value; }
        }

        [Spec(Label = "System efficiency (t-s)", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float EtaTS
        {
            get { return _etaTS; }
            set { _etaTS = value; }
        }

        [Spec(Label = "Downstream system efficiency (t-s)", Group = "Performance", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float EtaTSPipe
        {
            get { return _etaTSPipe; }
            set { _etaTSPipe = value; }
        }

        //IGV
        [Spec(Label = "Mean deviation", Group = "IGV", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevIGVMean
        {
            // Read in Update from column 2 of row 4 of the engine's deviation table; the hub value
            // uses column 0 of the same row.
            get { return _devIGVMean; }
            set { _devIGVMean = value; }
        }


        [Spec(Label = "Hub deviation", Group = "IGV", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevIGVHub
        {
            get { return _devIGVHub; }
            set { _devIGVHub = value; }
        }

        //Rotor
        [Spec(Label = "Mean flow coeff", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float PhiMean
        {
            // Flow coefficients are dimensionless floats copied directly from the engine's mean
            // and hub fields.
            get { return _phiMean; }
            set { _phiMean = value; }
        }

        [Spec(Label = "Mean loading", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float LoadMean
        {
            get { return _loadMean; }
            set { _loadMean = value; }
        }

        /// <summary>
        /// Comes from the engine's aerodynamic results object, unlike the other rotor outputs,
        /// which come from the throughflow tables.
        /// </summary>
        [Spec(Label = "Max mean loading", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float MaxLoadMean
        {
            get { return _maxLoadMean; }
            set { _maxLoadMean = value; }
        }

        [Spec(Label = "Mean DeHaller number", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DeHallerRotMean
        {
            get { return _deHallerRotMean; }
            set { _deHallerRotMean = value; }
        }

        [Spec(Label = "Mean deviation", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevRotMean
        {
            get { return _devRotMean; }
            set { _devRotMean = value; }
        }

        [Spec(Label = "Mean diffusion factor", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DfRotMean
        {
            get { return _dfRotMean; }
            set { _dfRotMean = value; }
        }

        [Spec(Label = "Mean gas exit angle", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity AlphaRotMean
        {
            get { return _alphaRotMean; }
            set { _alphaRotMean = value; }
        }

        /// <summary>
        /// Hub flow coefficient, copied from its own engine field rather than from a table column.
        /// </summary>
        [Spec(Label = "Hub flow coeff", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float PhiHub
        {
            get { return _phiHub; }
            set { _phiHub = value; }
        }

        [Spec(Label = "Hub loading", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float LoadHub
        {
            get { return _loadHub; }
            set { _loadHub = value; }
        }

        /// <summary>
        /// Hub maximum loading, also taken from the aerodynamic results object.
        /// </summary>
        [Spec(Label = "Max hub loading", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float MaxLoadHub
        {
            get { return _maxLoadHub; }
            set { _maxLoadHub = value; }
        }

        [Spec(Label = "Hub DeHaller number", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DeHallerRotHub
        {
            get { return _deHallerRotHub; }
            set { _deHallerRotHub = value; }
        }

        [Spec(Label = "Hub deviation", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevRotHub
        {
            get { return _devRotHub; }
            set { _devRotHub = value; }
        }

        [Spec(Label = "Hub diffusion factor", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DfRotHub
        {
            get { return _dfRotHub; }
            set { _dfRotHub = value; }
        }

        [Spec(Label = "Hub gas exit angle", Group = "Rotor", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity AlphaRotHub
        {
            get { return _alphaRotHub; }
            set { _alphaRotHub = value; }
        }

        // OGV
        [Spec(Label = "Mean DeHaller number", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DeHallerOGVMean
        {
            // OGV values are read from row 8 of the engine tables, column 2 for mean and column 0
            // for hub, and only when OGV is true.
            get { return _deHallerOGVMean; }
            set { _deHallerOGVMean = value; }
        }

        [Spec(Label = "Mean deviation", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevOGVMean
        {
            get { return _devOGVMean; }
            set { _devOGVMean = value; }
        }

        [Spec(Label = "Mean diffusion factor", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DfOGVMean
        {
            get { return _dfOGVMean; }
            set { _dfOGVMean = value; }
        }

        [Spec(Label = "Mean gas exit angle", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output,
            IsPersistent = true, QuantityName = "Angle")]
        public Quantity AlphaOGVMean
        {
            get { return _alphaOGVMean; }
            set { _alphaOGVMean = value; }
        }

        [Spec(Label = "Hub DeHaller number", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DeHallerOGVHub
        {
            get { return _deHallerOGVHub; }
            set { _deHallerOGVHub = value; }
        }

        [Spec(Label = "Hub deviation", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true, QuantityName = "Angle")]
        public Quantity DevOGVHub
        {
            get { return _devOGVHub; }
            set { _devOGVHub = value; }
        }

        [Spec(Label = "Hub diffusion factor", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public float DfOGVHub
        {
            get { return _dfOGVHub; }
            set { _dfOGVHub = value; }
        }

        [Spec(Label = "Hub gas exit angle", Group = "OGV", Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true, QuantityName = "Angle")]
        public Quantity AlphaOGVHub
        {
            get { return _alphaOGVHub; }
            set { _alphaOGVHub = value; }
        }

        /// <summary>
        /// Contour lists are replaced wholesale by Update through the project; the exports read
        /// them back through these getters.
        /// </summary>
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> HubX // Contour to define the casing and centerbody
        {
            get { return _hubX; }
            set { _hubX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> HubY // Contour to define the casing and centerbody
        {
            get { return _hubY; }
            set { _hubY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> ShrX
        {
            get { return _shrX; }
            set { _shrX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> ShrY
        {
            get { return _shrY; }
            set { _shrY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<int> NMain // no of blades for each row
        {
            // Three counts from the engine's blade-count array. The exports shift the index down
            // one slot when IGV is false: the rotor reads NMain[1] with an IGV and NMain[0]
            // without.
            get { return _nMain; }
            set { _nMain = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> Span  // spanwise fractions at each streamline
        {
            // Five span fractions read from row 2 of the engine's span table. Only WriteBGIFile
            // uses them; the script writes fixed fractions 0, 0.25, 0.5, 0.75 and 1.0 instead.
            get { return _span; }
            set { _span = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVleadingX //Hub leading edge of a blade x-coordinate
        {
            get { return _igvLeadingX; }
            set { _igvLeadingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVleadingY //Hub leading edge of a blade y-coordinate
        {
            get { return _igvLeadingY; }
            set { _igvLeadingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVtrailingX //Hub trailing edge of a blade x-coordinate
        {
            get { return _igvTrailingX; }
            set { _igvTrailingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVtrailingY //Hub trailing edge of a blade y-coordinate
        {
            get { return _igvTrailingY; }
            set { _igvTrailingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> IGVthetaLE // Theta lean angles of a blade - not implemented but cld be
        {
            // Written unchanged to LE_Theta in the blade file and to IGVLETheta in the script,
            // whereas the rotor's values are negated on export.
            get { return _igvThetaLE; }
            set { _igvThetaLE = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> IGVhubThickX // Hub thickness x-coordinate of the blade
        {
            get { return _igvHubThickX; }
            set { _igvHubThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVhubThickY // Hub y-coordinate of the blade or thickness
        {
            get { return _igvHubThickY; }
            set { _igvHubThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> IGVshrThickX // Shroud thickness x-coordinate of the blade
        {
            get { return _igvShrThickX; }
            set { _igvShrThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> IGVshrThickY // Shroud y-coordinate of the blade or thickness
        {
            get { return _igvShrThickY; }
            set { _igvShrThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorLeadingX //Hub leading edge of a blade x-coordinate
        {
            get { return _rotorLeadingX; }
            set { _rotorLeadingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorLeadingY //Hub leading edge of a blade y-coordinate
        {
            get { return _rotorLeadingY; }
            set { _rotorLeadingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorTrailingX //Hub trailing edge of a blade x-coordinate
        {
            get { return _rotorTrailingX; }
            set { _rotorTrailingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorTrailingY //Hub trailing edge of a blade y-coordinate
        {
            get { return _rotorTrailingY; }
            set { _rotorTrailingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> RotorThetaLE // Theta lean angles of a blade - not implemented but cld be
        {
            // Both exports write these values negated, so a stored 5 goes out as -5.
            get { return _rotorThetaLE; }
            set { _rotorThetaLE = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> RotorHubThickX // Hub thickness x-coordinate of the blade
        {
            get { return _rotorHubThickX; }
            set { _rotorHubThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorHubThickY // Hub y-coordinate of the blade or thickness
        {
            get { return _rotorHubThickY; }
            set { _rotorHubThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> RotorShrThickX // Shroud thickness x-coordinate of the blade
        {
            get { return _rotorShrThickX; }
            set { _rotorShrThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> RotorShrThickY // Shroud y-coordinate of the blade or thickness
        {
            get { return _rotorShrThickY; }
            set { _rotorShrThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVleadingX //Hub leading edge of a blade x-coordinate
        {
            get { return _ogvLeadingX; }
            set { _ogvLeadingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVleadingY //Hub leading edge of a blade y-coordinate
        {
            get { return _ogvLeadingY; }
            set { _ogvLeadingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVtrailingX //Hub trailing edge of a blade x-coordinate
        {
            get { return _ogvTrailingX; }
            set { _ogvTrailingX = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVtrailingY //Hub trailing edge of a blade y-coordinate
        {
            get { return _ogvTrailingY; }
            set { _ogvTrailingY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> OGVthetaLE // Theta lean angles of a blade - not implemented but cld be
        {
            get { return _ogvThetaLE; }
            set { _ogvThetaLE = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> OGVhubThickX // Hub thickness x-coordinate of the blade
        {
            get { return _ogvHubThickX; }
            set { _ogvHubThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVhubThickY // Hub y-coordinate of the blade or thickness
        {
            get { return _ogvHubThickY; }
            set { _ogvHubThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<float> OGVshrThickX // Shroud thickness x-coordinate of the blade
        {
            get { return _ogvShrThickX; }
            set { _ogvShrThickX = value; }
        }

        //(A-coefficients) usually given percent. max thick
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<Quantity> OGVshrThickY // Shroud y-coordinate of the blade or thickness
        {
            get { return _ogvShrThickY; }
            set { _ogvShrThickY = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<List<float>> BladeBetaInlet // Inlet blade angle relative to tangential direction
        {
            // Outer index is the row in the engine's order, inner index the streamline 0..4; the
            // rotor's inlet and exit angles are negated on export while the stator rows go out as
            // stored.
            get { return _bladeBetaInlet; }
            set { _bladeBetaInlet = value; }
        }

        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Output, IsPersistent = true)]
        public List<List<float>> BladeBetaExit // Exit blade angle relative to tangential direction
        {
            get { return _bladeBetaExit; }
            set { _bladeBetaExit = value; }
        }

        /// <summary>
        /// Starts in the UpToDate state with an empty connection map; the first Update or
        /// CopyRetainedData fills the map through FindUpstreamProperties.
        /// </summary>
        public VistaAFDAnalysis(string name, DataObjectContainer container) : base(name, container)
        {
            // Initial values and objects
            State = Melmedex.ProjectSchematic.State.UpToDate;

            // Default title from a fixed label plus TSBaseAddin.Release; SetEditorTitle rebuilds
            // the same text with a prefix.
            _vistaAFDTitle = "Example Aero Works                               Vista Axial Fan Design " + TSBaseAddin.Release + " : Analysis";

            // designDataConnections contains the key and GUID for the connection upstream to Design cell
            DesignDataConnections = new Dictionary<DataReference, Guid>();
        }


        // process is:- 
        // 1. check each connection in _designDataConnections to see if still registered in the connection manager
        // 2. if not, remove the connection from connection manager and _designDataConnections
        // 3. scan through each designProviders
        // 4. if the designProvider is in _designDataConnections list, it has already been processed, so skip to next designProvider
        // 5. otherwise, acquire data connection.  Add connection to _designDataConnections, marking the designProvider as done.
        // 6. scan through each connection left in _designDataConnections (all designProviders).
        // 7. if the connection is not found in the ones scanned then it must be an orphan, so disconnect and remove 
        //    orphaned connection
        public void FindUpstreamProperties(IFullContext context)
        {
            // The connection map is taken under the container read lock and assigned back under
            // the write lock at the end. Assigning the dictionary copies its reference, not its
            // entries, so the removals and additions below act on DesignDataConnections itself.
            Dictionary<DataReference, Guid> existingDataConnections;

            // The rest of this method could theoretically be called without this lock since it is now
            // safe for concurrent updates, this lock prevents the data connection from
            // changing while the properties are being updated.  The read lock on the container is not sufficient
            // to prevent a protocol violation in Data Transfer, since DataObjectProtectedAPI does not take that lock.
            using (((IReadLockContainer)context).ContainerReadLock(Container.ContainerReference))
            {
                // Initialize temporary storages
                existingDataConnections = DesignDataConnections;
            }
            // Providers seen in this pass are split into new ones that need AcquireDataConnection
            // and known ones whose stored keys are kept; every other stored key counts as an
            // orphan.
            List<DataReference> connectionsToAddDTO = new List<DataReference>();
            List<DataReference> connectionsAlreadyExisting = new List<DataReference>();

            //Get all source connections and filter Design provider
            List<DataReference> designProviders = GetSourceReferences("VistaAFDDesignProvider", context);
            //First check for the quantity of design cell connection
            if (designProviders.Count > 1)
            {
                // More than one upstream design cell is rejected before any connection is touched,
                // so the stored map is left as it was. With zero providers the loops below release
                // and drop every stored connection.
                UserReadableFailureException exc = new UserReadableFailureException(Message.Format("VistaAFD: Analysis cell can depend on only one Design cell."));
                exc.SetDataContainerReference(Container.ContainerReference);
                throw exc;
            }
            foreach (DataReference designProvider in designProviders)
            {
                // Lookup is by DataReference key, so a provider found again keeps its existing
                // Guid and is not acquired a second time.
                if (existingDataConnections.ContainsKey(designProvider))
                {
                    // Already got this one, don't do anything now
                    connectionsAlreadyExisting.Add(designProvider);
                }
                else
                {
                    connectionsToAddDTO.Add(designProvider);
                }
            }

            // Any connections from the old set that we didn't encounter are orphaned
            List<DataReference> connectionsToRemove = new List<DataReference>();
            foreach (KeyValuePair<DataReference, Guid> kvp in existingDataConnections)
            {
                // A stored key not seen in this pass is released on its provider, but only while
                // the project still holds that provider's container; an entry for a deleted
                // container is just dropped locally.
                if (!connectionsAlreadyExisting.Contains(kvp.Key))
                {
                    if (context.Project.HasContainer(kvp.Key.Container))
                    {
                        ArgumentDictionary args = new ArgumentDictionary();
                        args.Add("Entity", kvp.Key);
                        args.Add("ConnectionKey", kvp.Value);
                        context.InvokeMethodAndWait(kvp.Key, "ReleaseDataConnection", args);
                    }
                    // Keys are collected and removed in a later loop because changing a Dictionary
                    // while enumerating it throws InvalidOperationException.
                    connectionsToRemove.Add(kvp.Key);
                }
            }
            // Remove orphans
            foreach (DataReference refToRemove in connectionsToRemove)
            {
                existingDataConnections.Remove(refToRemove);
            }

            // Add new stuff
            foreach (DataReference dtoToAdd in connectionsToAddDTO)
            {
                // The provider fills connectionKey during AcquireDataConnection, so Get is read
                // only after the call returns. Add cannot meet a duplicate, since only keys absent
                // from the map reach this loop.
                Output<Guid> connectionKey = new Output<Guid>();
                ArgumentDictionary argsAcquire = new ArgumentDictionary();
                argsAcquire.Add("DataType", "VistaAFDDesignProvider");
                argsAcquire.Add("ConnectionKey", connectionKey);
                context.InvokeMethodAndWait(dtoToAdd, "AcquireDataConnection", argsAcquire);
                existingDataConnections.Add(dtoToAdd, connectionKey.Get());
            }

            // Update properties
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // The final assignment runs under the container write lock, matching the read lock
                // taken when the reference was read.
                DesignDataConnections = existingDataConnections;
            }
        }

        public override void CopyRetainedData(IFullContext context, Melmedex.CFX.Foundation.Data.SourceDataObject src)
        {
            // Runs the base copy first so the copied state is in place, then reconciles the
            // connection map against this cell's own upstream sources, releasing entries whose
            // providers are no longer sources here and acquiring new ones.
            base.CopyRetainedData(context, src);

            // We need to blank out the references to designDataConnections
            // so that upon recopy there are not dangling references.
            FindUpstreamProperties(context);
        }

        /// <summary>
        /// Returns the add-in directory name.
        /// </summary>
        /// <returns></returns>
        public override String GetAddinDirectory()
        {
            // Folder name for this add-in; Update asks for the same "TS" folder by literal when
            // building the engine's working directory.
            return "TS";
        }

        /// <summary>
        /// Tells the IHelp whether extended help is available for this data object
        /// </summary>
        public override String HelpIDPrefix
        {
            get { return "VistaAFD_BladeDesign"; }
        }

        // Used to keep the AFD form open
        public override void Edit(IFullContext context)
        {
            // PopupOpen stops a second modal editor from opening; a repeated call only raises the
            // open one. ShowDialog blocks until the form closes, after which the title observers
            // are detached and the flag cleared.
            if (!PopupOpen)
            {
                PopupOpen = true;
                AnalysisGUIForm form = new AnalysisGUIForm(this, context.RootContext);
                Melmedex.CFX.Foundation.Events.EditorTitleObserver.Attach(context, this);
                form.ShowDialog();
                RemoveEditorLifetimeObservers();
                PopupOpen = false;
            }
            else
            {
                BringEditorToFront();
            }
        }

        /// <summary>
        /// Gets design properties and ouputs certain variables back to the graphical user interface.
        /// </summary>
        /// <param name="context"></param>
        public override void Update(IFullContext context)
        {
            // The engine is only run when the platform string is Win32 or Win64; any other
            // platform reaches the final else and throws a user-readable error.
            if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64")
            {
                //Get the Design data object in the container.
                try
                {
                    // Takes the first VistaAFDAnalysis in the container and returns quietly when
                    // there is none. Reconciliation runs on that object, while the connections
                    // read below come from this instance.
                    VistaAFDAnalysis analysis = null;
                    foreach (VistaAFDAnalysis obj in Container.GetDataObjectsByType<VistaAFDAnalysis>())
                    {
                        analysis = obj;
                        break;
                    }
                    if (analysis == null)
                    {
                        return;
                    }

                    analysis.FindUpstreamProperties(context);
                    // The new dictionary is replaced by the reference read under the lock, so the
                    // loop below iterates the stored connection map itself.
                    Dictionary<DataReference, Guid> connections = new Dictionary<DataReference, Guid>();

                    aerodynamics AeroD;
                    geometry Geom;
                    control Cont;
                    using (context.ContainerReadLock(this.Container.ContainerReference))
                    {
                        connections = DesignDataConnections;
                    }
                    //Iterate DesignDataConnectionsMemory and get the design cell transfer data pointer
                    foreach (KeyValuePair<DataReference, Guid> kvp in connections)
                    {
                        // RetrieveData hands back a reference to the provider's transfer object
                        // through the Output wrapper; a null reference leaves properties null and
                        // ends in the exception below.
                        Output<DataReference> transferDataReference = new Output<DataReference>();
                        ArgumentDictionary args = new ArgumentDictionary();
                        args.Add("ConnectionKey", kvp.Value);
                        args.Add("Data", transferDataReference);
                        context.InvokeMethodAndWait(kvp.Key, "RetrieveData", args);
                        DataReference transferDataObjectRef = transferDataReference.Get();

                        Dictionary<string, List<string>> properties = null;

                        if (transferDataObjectRef != null)
                        {
                            using (context.ContainerWriteLock(transferDataObjectRef.Container))
                            {
                                // TransferData maps each property name to a list whose element 0
                                // is the value text and, for quantities, element 1 the unit text;
                                // for example MassFlow with "6" and "kg s^-1" becomes new
                                // Quantity(6.0, "kg s^-1").
                                properties = (Dictionary<string, List<string>>)context.Project.GetProperty(transferDataObjectRef, "TransferData");
                            }
                        }
                        // A null result, from either a null transfer reference or a null property
                        // value, stops the run before any input is changed.
                        if (properties == null)
                        {
                            UserReadableFailureException exc = new UserReadableFailureException(Message.Format("The transfer data is not available. Error reading the transferred design properties"));
                            exc.SetDataContainerReference(Container.ContainerReference);
                            throw exc;
                        }

                        // An empty dictionary skips the copy and leaves this cell's current inputs
                        // for the run. An absent key throws KeyNotFoundException, which the outer
                        // catch rewraps with its message.
                        if (properties.Count > 0)
                        {
                            SIunits = bool.Parse(properties["SIunits"][0]);
                            IGV = bool.Parse(properties["IGV"][0]);
                            // Checked straight after IGV is set, so an IGV export choice that no
                            // longer has a row is moved to the rotor before the exports can index
                            // empty IGV lists; the user only gets a warning.
                            if (IGV == false && BladeOption == BladeType.IGV)
                            {
                                ErrorMessage.showMessage(context, MessageType.Warning, "VistaAFD", Message.Format("No IGV to export, switched blade export to Rotor."), null);
                                BladeOption = BladeType.Rotor;
                            }
                            // The same guard for the OGV: a BladeOption of OGV with no OGV row
                            // falls back to Rotor with a warning.
                            OGV = bool.Parse(properties["OGV"][0]);
                            if (OGV == false && BladeOption == BladeType.OGV)
                            {
                                ErrorMessage.showMessage(context, MessageType.Warning, "VistaAFD", Message.Format("No OGV to export, switched blade export to Rotor."), null);
                                BladeOption = BladeType.Rotor;
                            }
                            // Values are parsed with the overloads that take no format provider,
                            // so the text must follow the number format of the current culture.
                            MassFlow = new Quantity(double.Parse(properties["MassFlow"][0]), properties["MassFlow"][1]);
                            Omega = new Quantity(double.Parse(properties["Omega"][0]), properties["Omega"][1]);
                            StagPressure = new Quantity(double.Parse(properties["StagPressure"][0]), properties["StagPressure"][1]);
                            StagTemp = new Quantity(double.Parse(properties["StagTemp"][0]), properties["StagTemp"][1]);
                            HeadRise = new Quantity(double.Parse(properties["HeadRise"][0]), properties["HeadRise"][1]);
                            EtaInput = float.Parse(properties["EtaInput"][0]);

                            Alpha1 = new Quantity(double.Parse(properties["Alpha1"][0]), properties["Alpha1"][1]);
                            Alpha3 = new Quantity(double.Parse(properties["Alpha3"][0]), properties["Alpha3"][1]);
                            MixLoss = float.Parse(properties["MixLoss"][0]);
                            HubVelFactor = float.Parse(properties["HubVelFactor"][0]);
                            HubLoadParam = float.Parse(properties["HubLoadParam"][0]);

                            Diameter = new Quantity(double.Parse(properties["Diameter"][0]), properties["Diameter"][1]);
                            HtrIn = float.Parse(properties["HtrIn"][0]);
                            HtrOut = float.Parse(properties["HtrOut"][0]);

                            RatioIGV = float.Parse(properties["RatioIGV"][0]);
                            VanesIGV = int.Parse(properties["VanesIGV"][0]);
                            TrimIGV = float.Parse(properties["TrimIGV"][0]);

                            RatioRotor = float.Parse(properties["RatioRotor"][0]);
                            VanesRotor = int.Parse(properties["VanesRotor"][0]);
                            TrimRotor = float.Parse(properties["TrimRotor"][0]);

                            RatioOGV = float.Parse(properties["RatioOGV"][0]);
                            VanesOGV = int.Parse(properties["VanesOGV"][0]);
                            TrimOGV = float.Parse(properties["TrimOGV"][0]);

                            // Iteration counts are the last values copied; the Sc90 solver
                            // settings are deliberately left out of this copy block, so they stay
                            // as set on this cell.
                            InnerIter = int.Parse(properties["InnerIter"][0]);
                            OuterIter = int.Parse(properties["OuterIter"][0]);
                        }
                    }
                    // Every input is read under the container write lock and reduced to floats in
                    // fixed units before the engine objects are built, so the engine never sees a
                    // Quantity; for example 100 kPa becomes 100000 Pa and 2880 rev/min stays 2880.
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        //Design data to build model
                        float Omegaf = (float)(Omega.GetConvertedValue("rev min^-1"));
                        float HeadRisef = (float)(HeadRise.GetConvertedValue("Pa"));
                        float MassFlowf = (float)(MassFlow.GetConvertedValue("kg s^-1"));
                        float StagPressuref = (float)(StagPressure.GetConvertedValue("Pa"));
                        float StagTempf = (float)(StagTemp.GetConvertedValue("K"));

                        // Angles go to the engine in degrees; a 0.5 rad value would be passed as
                        // about 28.65.
                        float Alpha1f = (float)(Alpha1.GetConvertedValue("degree"));
                        float Alpha3f = (float)(Alpha3.GetConvertedValue("degree"));
                        float EtaInputf = EtaInput;
                        float MixLossf = MixLoss;
                        float HubVeleff = HubVelFactor;
                        float HubLoadParamf = HubLoadParam;

                        // Diameter is the only length input and goes to the engine in metres.
                        float Diameterf = (float)Diameter.GetConvertedValue("m");
                        float HtrInf = HtrIn;
                        float HtrOutf = HtrOut;

                        // The row flags are passed alongside the row values so the engine can
                        // decide which rows to build.
                        bool igv = IGV;
                        bool ogv = OGV;

                        float RatioIGVf = RatioIGV;
                        float RatioRotorf = RatioRotor;
                        float RatioOGVf = RatioOGV;

                        float TrimIGVf = TrimIGV;
                        float TrimRotorf = TrimRotor;
                        float TrimOGVf = TrimOGV;

                        int VanesIGVf = VanesIGV;
                        int VanesRotorf = VanesRotor;
                        int VanesOGVf = VanesOGV;

                        int InnerIterf = InnerIter;
                        int OuterIterf = OuterIter;

                        // Solver settings come from this cell's own properties, not from the
                        // transfer data copied above.
                        int Sc90MaxIterf = Sc90MaxIter;
                        float Sc90Tolf = Sc90Tol;
                        float Sc90Relaxf = Sc90Relax;

                        //To be passed to main Fan Engine
                        AeroD = new aerodynamics(Omegaf, HeadRisef, MassFlowf, StagPressuref, StagTempf, Alpha1f, Alpha3f, EtaInputf, MixLossf, HubVeleff, HubLoadParamf);
                        // The engine constructors take their arguments by position, so the order
                        // here must match their parameter lists when inputs are added or moved.
                        Geom = new geometry(Diameterf, HtrInf, HtrOutf, igv, ogv, RatioIGVf, RatioRotorf, RatioOGVf, TrimIGVf, TrimRotorf, TrimOGVf, VanesIGVf, VanesRotorf, VanesOGVf);
                        // Control gets the two stream-thickness loop counts followed by the three
                        // Sc90 settings.
                        Cont = new control(InnerIterf, OuterIterf, Sc90MaxIterf, Sc90Tolf, Sc90Relaxf);
                    }

                    // Windows only code for running the AFD engine. We only call this object
                    // if we are on Windows so shouldn't ever get an exception

                    //Path to temp directory
                    char slash = Path.DirectorySeparatorChar;

                    // The system ID selects the project's add-in working folder; the path ends
                    // with the directory separator before it is handed to the engine along with
                    // TSBaseAddin.Sc90Path.
                    string Id = GetSystemID(context);

                    string dir = context.Project.FileManager.GetActiveAddinDirectoryPath(Id, "TS") + slash;

                    // The three engine steps run in this order and outside any container lock; the
                    // results read below come from the Fan object's TFlow, Geom and Aero members
                    // after Analysis returns.
                    Fan Object = new Fan(AeroD, Geom, Cont, "AFD", dir, TSBaseAddin.Sc90Path);
                    Object.Meanline();
                    Object.Design();
                    Object.Analysis();

                    // All outputs are written inside one container write lock, each through
                    // context.Project.SetProperty with a property name string that must match a
                    // public property of this class.
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        // Performance Output
                        Quantity PowerBuffer = new Quantity((float)Object.TFlow.PltPower, "W");

                        // The engine reports power in watts; with SIunits true 1500 W is stored as
                        // 1.5 kW, otherwise it is converted to HP.
                        if (SIunits)
                        {
                            context.Project.SetProperty(GetDataReference(), "Power", PowerBuffer.ConvertUnit("kW"));
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "Power", PowerBuffer.ConvertUnit("HP"));
                        }

                        // Torque arrives in N m and is stored as is for SI or converted to ftlb
                        // otherwise.
                        Quantity TorqueBuffer = new Quantity((float)Object.TFlow.PltTorque, "N m");
                        if (SIunits)
                        {
                            context.Project.SetProperty(GetDataReference(), "Torque", TorqueBuffer);
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "Torque", TorqueBuffer.ConvertUnit("ftlb"));
                        }

                        // Dynamic pressure arrives in Pa and is stored as is for SI or converted
                        // to psi otherwise.
                        Quantity PdynBuffer = new Quantity((float)Object.TFlow.PltPdyn, "Pa");
                        if (SIunits)
                        {
                            context.Project.SetProperty(GetDataReference(), "Pdyn", PdynBuffer);
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "Pdyn", PdynBuffer.ConvertUnit("psi"));
                        }

                        // The downstream dynamic pressure follows the same Pa or psi rule as Pdyn.
                        Quantity PdynPipeBuffer = new Quantity((float)Object.TFlow.PltPdynPipe, "Pa");
                        if (SIunits)
                        {
                            context.Project.SetProperty(GetDataReference(), "PdynPipe", PdynPipeBuffer);
                        }
                        else
                        {
                            context.Project.SetProperty(GetDataReference(), "PdynPipe", PdynPipeBuffer.ConvertUnit("psi"));
                        }                                

                        // Efficiencies are fractions passed straight through with no conversion.
                        context.Project.SetProperty(GetDataReference(), "Eta", Object.TFlow.PltEtaAd);

                        // System efficiencies
                        context.Project.SetProperty(GetDataReference(), "EtaTT", Object.TFlow.PltEtaTT);
                        context.Project.SetProperty(GetDataReference(), "EtaTS", Object.TFlow.PltEtaTS);
                        context.Project.SetProperty(GetDataReference(), "EtaTSPipe", Object.TFlow.PltEtaTSPipe);

                        //IGV
                        if (IGV)
                        {
                            // Row 4 of the engine tables holds the IGV values as read here, column
                            // 2 the mean streamline and column 0 the hub; the rotor uses row 6 and
                            // the OGV row 8.
                            Quantity DevIGVMeanBuffer = new Quantity((float)Object.TFlow.PltDevn[4, 2], "degree");
                            context.Project.SetProperty(GetDataReference(), "DevIGVMean", DevIGVMeanBuffer);
                            Quantity DevIGVHubBuffer = new Quantity((float)Object.TFlow.PltDevn[4, 0], "degree");
                            context.Project.SetProperty(GetDataReference(), "DevIGVHub", DevIGVHubBuffer);
                        }

                        //Rotor
                        context.Project.SetProperty(GetDataReference(), "PhiMean", Object.TFlow.PltPhiMean);
                        // LoadMean and DeHallerRotMean come from the throughflow tables, while
                        // MaxLoadMean comes from the aerodynamic results, so the two loading
                        // values have different sources.
                        context.Project.SetProperty(GetDataReference(), "LoadMean", Object.TFlow.PltLoad[6, 2]);
                        context.Project.SetProperty(GetDataReference(), "MaxLoadMean", Object.Aero.MaxRotLoadMean);
                        context.Project.SetProperty(GetDataReference(), "DeHallerRotMean", Object.TFlow.PltDeHal[6, 2]);

                        // Deviations and exit angles are wrapped as degree Quantities; diffusion
                        // factors and DeHaller numbers stay plain floats.
                        Quantity DevRotMeanBuffer = new Quantity((float)Object.TFlow.PltDevn[6, 2], "degree");
                        context.Project.SetProperty(GetDataReference(), "DevRotMean", DevRotMeanBuffer);

                        context.Project.SetProperty(GetDataReference(), "DfRotMean", Object.TFlow.PltDf[6, 2]);

                        Quantity AlphaRotMeanBuffer = new Quantity((float)Object.TFlow.PltAlpha[6, 2], "degree");
                        context.Project.SetProperty(GetDataReference(), "AlphaRotMean", AlphaRotMeanBuffer);

                        // The hub rotor block repeats the mean block with column 0 in place of
                        // column 2.
                        context.Project.SetProperty(GetDataReference(), "PhiHub", Object.TFlow.PltPhiHub);
                        context.Project.SetProperty(GetDataReference(), "LoadHub", Object.TFlow.PltLoad[6, 0]);
                        context.Project.SetProperty(GetDataReference(), "MaxLoadHub", Object.Aero.MaxRotLoadHub);
                        context.Project.SetProperty(GetDataReference(), "DeHallerRotHub", Object.TFlow.PltDeHal[6, 0]);

                        Quantity DevRotHubBuffer = new Quantity((float)Object.TFlow.PltDevn[6, 0], "degree");
                        context.Project.SetProperty(GetDataReference(), "DevRotHub", DevRotHubBuffer);
                        context.Project.SetProperty(GetDataReference(), "DfRotHub", Object.TFlow.PltDf[6, 0]);

                        Quantity AlphaRotHubBuffer = new Quantity((float)Object.TFlow.PltAlpha[6, 0], "degree");
                        context.Project.SetProperty(GetDataReference(), "AlphaRotHub", AlphaRotHubBuffer);

                        //OGV
                        if (OGV)
                        {
                            // Written only when OGV is true; with no OGV the previous OGV values
                            // are left untouched.
                            context.Project.SetProperty(GetDataReference(), "DeHallerOGVMean", Object.TFlow.PltDeHal[8, 2]);

                            Quantity DevOGVMeanBuffer = new Quantity((float)Object.TFlow.PltDevn[8, 2], "degree");
                            context.Project.SetProperty(GetDataReference(), "DevOGVMean", DevOGVMeanBuffer);
                            context.Project.SetProperty(GetDataReference(), "DfOGVMean", Object.TFlow.PltDf[8, 2]);

                            Quantity AlphaOGVMeanBuffer = new Quantity((float)Object.TFlow.PltAlpha[8, 2], "degree");
                            context.Project.SetProperty(GetDataReference(), "AlphaOGVMean", AlphaOGVMeanBuffer);

                            context.Project.SetProperty(GetDataReference(), "DeHallerOGVHub", Object.TFlow.PltDeHal[8, 0]);

                            Quantity DevOGVHubBuffer = new Quantity((float)Object.TFlow.PltDevn[8, 0], "degree");
                            context.Project.SetProperty(GetDataReference(), "DevOGVHub", DevOGVHubBuffer);
                            context.Project.SetProperty(GetDataReference(), "DfOGVHub", Object.TFlow.PltDf[8, 0]);

                            Quantity AlphaOGVHubBuffer = new Quantity((float)Object.TFlow.PltAlpha[8, 0], "degree");
                            context.Project.SetProperty(GetDataReference(), "AlphaOGVHub", AlphaOGVHubBuffer);
                        }

                        // For Meridional, fixed 12 row definition points
                        List<Quantity> HubXbuffer = new List<Quantity>();
                        List<Quantity> HubYbuffer = new List<Quantity>();
                        List<Quantity> ShrXbuffer = new List<Quantity>();
                        List<Quantity> ShrYbuffer = new List<Quantity>();
                        // Twelve meridional points are copied for each contour, every coordinate
                        // wrapped as a length in metres.
                        for (int i = 0; i < 12; i++)
                        {
                            HubXbuffer.Add(new Quantity(Object.Geom.Hub[i].X, "m"));
                            HubYbuffer.Add(new Quantity(Object.Geom.Hub[i].Y, "m"));
                            ShrXbuffer.Add(new Quantity(Object.Geom.Shr[i].X, "m"));
                            ShrYbuffer.Add(new Quantity(Object.Geom.Shr[i].Y, "m"));
                        }
                        // Meridional definition in Hub and Shroud point
                        context.Project.SetProperty(GetDataReference(), "HubX", HubXbuffer);
                        context.Project.SetProperty(GetDataReference(), "HubY", HubYbuffer);
                        context.Project.SetProperty(GetDataReference(), "ShrX", ShrXbuffer);
                        context.Project.SetProperty(GetDataReference(), "ShrY", ShrYbuffer);


                        // For Span, fixed 5 row component
                        // Number of blades for each row
                        List<int> NMainbuffer = new List<int>();
                        // Three blade counts are always copied, whatever the IGV and OGV flags;
                        // the exports choose the slot per configuration.
                        for (int i = 0; i < 3; i++)
                        {
                            NMainbuffer.Add(Object.TFlow.AirNbldes[i]);
                        }
                        context.Project.SetProperty(GetDataReference(), "NMain", NMainbuffer);

                        // Span fraction is stored at each streamline but as extension at 50% is used it requires N5
                        List<float> Spanbuffer = new List<float>();
                        // Five fractions from row 2 of the engine's span table, one per streamline
                        // from hub to shroud.
                        for (int i = 0; i < 5; i++)
                        {
                            Spanbuffer.Add(Object.TFlow.PltFspan[2, i]);
                        }
                        context.Project.SetProperty(GetDataReference(), "Span", Spanbuffer);


                        // For blade Definition
                        if (IGV)
                        {
                            List<Quantity> IGVleadingXbuffer = new List<Quantity>();
                            List<Quantity> IGVleadingYbuffer = new List<Quantity>();
                            List<Quantity> IGVtrailingXbuffer = new List<Quantity>();
                            List<Quantity> IGVtrailingYbuffer = new List<Quantity>();

                            List<float> IGVthetaLEbuffer = new List<float>();

                            List<float> IGVhubThickXbuffer = new List<float>();
                            List<Quantity> IGVhubThickYbuffer = new List<Quantity>();

                            List<float> IGVshrThickXbuffer = new List<float>();
                            List<Quantity> IGVshrThickYbuffer = new List<Quantity>();

                            // Five streamline points per edge are copied here, and below 21
                            // thickness points per surface; thickness X stays a plain float while
                            // only Y becomes a length.
                            for (int i = 0; i < 5; i++)
                            {
                                IGVleadingXbuffer.Add(new Quantity(Object.Geom.IGVLeading[i].X, "m"));
                                IGVleadingYbuffer.Add(new Quantity(Object.Geom.IGVLeading[i].Y, "m"));
                                IGVtrailingXbuffer.Add(new Quantity(Object.Geom.IGVTrailing[i].X, "m"));
                                IGVtrailingYbuffer.Add(new Quantity(Object.Geom.IGVTrailing[i].Y, "m"));

                                IGVthetaLEbuffer.Add(Object.Geom.IGVThetaLE[i]);
                            }
                            // Thickness tables have a fixed 21 points, the same count the exports
                            // loop over.
                            for (int i = 0; i < 21; i++)
                            {
                                IGVhubThickXbuffer.Add(Object.Geom.IGVHubThick[i].X);
                                IGVhubThickYbuffer.Add(new Quantity(Object.Geom.IGVHubThick[i].Y, "m"));

                                IGVshrThickXbuffer.Add(Object.Geom.IGVShrThick[i].X);
                                IGVshrThickYbuffer.Add(new Quantity(Object.Geom.IGVShrThick[i].Y, "m"));
                            }
                            // Blade rows parameters
                            context.Project.SetProperty(GetDataReference(), "IGVleadingX", IGVleadingXbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVleadingY", IGVleadingYbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVtrailingX", IGVtrailingXbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVtrailingY", IGVtrailingYbuffer);

                            context.Project.SetProperty(GetDataReference(), "IGVthetaLE", IGVthetaLEbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVhubThickX", IGVhubThickXbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVhubThickY", IGVhubThickYbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVshrThickX", IGVshrThickXbuffer);
                            context.Project.SetProperty(GetDataReference(), "IGVshrThickY", IGVshrThickYbuffer);
                        }
                        // Rotor lists are always built and written, since every configuration has
                        // a rotor.
                        List<Quantity> RotorLeadingXbuffer = new List<Quantity>();
                        List<Quantity> RotorLeadingYbuffer = new List<Quantity>();
                        List<Quantity> RotorTrailingXbuffer = new List<Quantity>();
                        List<Quantity> RotorTrailingYbuffer = new List<Quantity>();

                        List<float> RotorThetaLEbuffer = new List<float>();

                        List<float> RotorHubThickXbuffer = new List<float>();
                        List<Quantity> RotorHubThickYbuffer = new List<Quantity>();

                        List<float> RotorShrThickXbuffer = new List<float>();
                        List<Quantity> RotorShrThickYbuffer = new List<Quantity>();

                        // Same five-point edge and theta copy as the IGV block, from the rotor
                        // members of the engine geometry.
                        for (int i = 0; i < 5; i++)
                        {
                            RotorLeadingXbuffer.Add(new Quantity(Object.Geom.RotorLeading[i].X, "m"));
                            RotorLeadingYbuffer.Add(new Quantity(Object.Geom.RotorLeading[i].Y, "m"));
                            RotorTrailingXbuffer.Add(new Quantity(Object.Geom.RotorTrailing[i].X, "m"));
                            RotorTrailingYbuffer.Add(new Quantity(Object.Geom.RotorTrailing[i].Y, "m"));

                            RotorThetaLEbuffer.Add(Object.Geom.RotorThetaLE[i]);
                        }
                        for (int i = 0; i < 21; i++)
                        {
                            RotorHubThickXbuffer.Add(Object.Geom.RotorHubThick[i].X);
                            RotorHubThickYbuffer.Add(new Quantity(Object.Geom.RotorHubThick[i].Y, "m"));

                            RotorShrThickXbuffer.Add(Object.Geom.RotorShrThick[i].X);
                            RotorShrThickYbuffer.Add(new Quantity(Object.Geom.RotorShrThick[i].Y, "m"));
                        }
                        context.Project.SetProperty(GetDataReference(), "RotorLeadingX", RotorLeadingXbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorLeadingY", RotorLeadingYbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorTrailingX", RotorTrailingXbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorTrailingY", RotorTrailingYbuffer);

                        context.Project.SetProperty(GetDataReference(), "RotorThetaLE", RotorThetaLEbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorHubThickX", RotorHubThickXbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorHubThickY", RotorHubThickYbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorShrThickX", RotorShrThickXbuffer);
                        context.Project.SetProperty(GetDataReference(), "RotorShrThickY", RotorShrThickYbuffer);

                        // For blade Definition
                        if (OGV)
                        {
                            // OGV geometry is only built and written when OGV is true, so with no
                            // OGV these properties keep their earlier contents.
                            List<Quantity> OGVleadingXbuffer = new List<Quantity>();
                            List<Quantity> OGVleadingYbuffer = new List<Quantity>();
                            List<Quantity> OGVtrailingXbuffer = new List<Quantity>();
                            List<Quantity> OGVtrailingYbuffer = new List<Quantity>();

                            List<float> OGVthetaLEbuffer = new List<float>();

                            List<float> OGVhubThickXbuffer = new List<float>();
                            List<Quantity> OGVhubThickYbuffer = new List<Quantity>();

                            List<float> OGVshrThickXbuffer = new List<float>();
                            List<Quantity> OGVshrThickYbuffer = new List<Quantity>();

                            for (int i = 0; i < 5; i++)
                            {
                                OGVleadingXbuffer.Add(new Quantity(Object.Geom.OGVLeading[i].X, "m"));
                                OGVleadingYbuffer.Add(new Quantity(Object.Geom.OGVLeading[i].Y, "m"));
                                OGVtrailingXbuffer.Add(new Quantity(Object.Geom.OGVTrailing[i].X, "m"));
                                OGVtrailingYbuffer.Add(new Quantity(Object.Geom.OGVTrailing[i].Y, "m"));

                                OGVthetaLEbuffer.Add(Object.Geom.OGVThetaLE[i]);
                            }
                            for (int i = 0; i < 21; i++)
                            {
                                OGVhubThickXbuffer.Add(Object.Geom.OGVHubThick[i].X);
                                OGVhubThickYbuffer.Add(new Quantity(Object.Geom.OGVHubThick[i].Y, "m"));

                                OGVshrThickXbuffer.Add(Object.Geom.OGVShrThick[i].X);
                                OGVshrThickYbuffer.Add(new Quantity(Object.Geom.OGVShrThick[i].Y, "m"));
                            }

                            context.Project.SetProperty(GetDataReference(), "OGVleadingX", OGVleadingXbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVleadingY", OGVleadingYbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVtrailingX", OGVtrailingXbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVtrailingY", OGVtrailingYbuffer);

                            context.Project.SetProperty(GetDataReference(), "OGVthetaLE", OGVthetaLEbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVhubThickX", OGVhubThickXbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVhubThickY", OGVhubThickYbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVshrThickX", OGVshrThickXbuffer);
                            context.Project.SetProperty(GetDataReference(), "OGVshrThickY", OGVshrThickYbuffer);
                        }

                        // Blade angle control extracted from Baseline definition
                        List<List<float>> buffer = new List<List<float>>();

                        // Both angle tables are copied as 3 rows of 5 whether or not the IGV and
                        // OGV exist; the export code chooses the row index for each configuration.
                        for (int i = 0; i < 3; i++)
                        {
                            List<float> buffer1 = new List<float>();
                            for (int j = 0; j < 5; j++)
                            {
                                buffer1.Add(Object.TFlow.AirBet1B[i, j]);
                            }
                            buffer.Add(buffer1);
                        }
                        context.Project.SetProperty(GetDataReference(), "BladeBetaInlet", buffer);

                        // Exit angles use the same 3 by 5 layout as the inlet angles built above.
                        List<List<float>> buffer2 = new List<List<float>>();
                        for (int i = 0; i < 3; i++)
                        {
                            List<float> buffer3 = new List<float>();
                            for (int j = 0; j < 5; j++)
                            {
                                buffer3.Add(Object.TFlow.AirBet2B[i, j]);
                            }
                            buffer2.Add(buffer3);
                        }
                        context.Project.SetProperty(GetDataReference(), "BladeBetaExit", buffer2);
                    }

                    // State is set to UpToDate and the container signalled only after every output
                    // write succeeded; an exception earlier skips this and leaves the previous
                    // state.
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        //State Change
                        context.Project.SetProperty(GetDataReference(), "State", Melmedex.ProjectSchematic.State.UpToDate);
                        Container.SignalUpdated();
                    }
                }
                catch (Exception e)
                {
                    // Every failure, including a UserReadableFailureException thrown above, is
                    // wrapped again with the same message and the caught exception as the inner
                    // exception.
                    throw new UserReadableFailureException(e.Message.ToString(),e);
                }
            }
            else
            {
                // Any platform other than 32- or 64-bit Windows is refused before any input is
                // read or changed.
                throw new UserReadableFailureException(Message.Format("Vista AFD is only available on Windows platforms."));
            }
        }

        public override void SetEditorTitle(String title)
        {
            // Prepends the given title to the fixed suffix with TSBaseAddin.Release, replacing any
            // earlier title rather than adding to it.
            _vistaAFDTitle = title + "Example Aero Works                               Vista Axial Fan Design " + TSBaseAddin.Release + " : Analysis";
        }

        /// <summary>
        /// Method to output a BladeGen input file in .bgf format.  This file is read direct into BladeGen.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filename"></param>
        public void WriteBGIFile(IFullContext context, string filename)
        {
            // FileMode.Create truncates an existing file, and the output is complete only once the
            // flush and close at the end have run.
            FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(file);

            // Fixed en-US formatting keeps a dot decimal separator whatever the machine locale.
            // The 0.######## pattern keeps up to eight decimals and drops trailing zeros, so 0.25
            // prints as 0.25 and 2.0 as 2.
            IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
            // Entries 0 and 4 are always true, so the hub and shroud layers are always written;
            // with Layer2 false the file gets layers named Layer1, Layer2, Layer4 and Layer5,
            // keeping the i + 1 numbering.
            List<bool> jsplanes = new List<bool> {true, Layer1, Layer2, Layer3, true}; // 0 is dummy hub plane

            sw.BaseStream.Seek(0, SeekOrigin.Begin);
            sw.Write("Begin Defaults\n");
            sw.Write("End Defaults\n");

            sw.Write("Begin Equations\n");
            sw.Write("End Equations\n");
            sw.Write("Begin Model\n");
            // NumMainBlades takes the NMain slot for the selected row, one slot lower when IGV is
            // false; for example an OGV export with IGV false reads NMain[1].
            switch (Blade)
            {
                case 0: // IGV
                    sw.Write("\tNumMainBlades=" + String.Format(culture, "{0:0}", NMain[0]) + "\n");
                    break;
                case 1: // Rotor
                    // With an IGV the rotor is the second row and reads NMain[1]; without one it
                    // is the first row and reads NMain[0].
                    if (IGV)
                    {
                        sw.Write("\tNumMainBlades=" + String.Format(culture, "{0:0}", NMain[1]) + "\n");
                    }
                    else
                    {
                        sw.Write("\tNumMainBlades=" + String.Format(culture, "{0:0}", NMain[0]) + "\n");
                    }
                    break;
                case 2: // OGV
                    if (IGV)
                    {
                        sw.Write("\tNumMainBlades=" + String.Format(culture, "{0:0}", NMain[2]) + "\n");
                    }
                    else
                    {
                        sw.Write("\tNumMainBlades=" + String.Format(culture, "{0:0}", NMain[1]) + "\n");
                    }
                    break;
            }
            // Fixed model settings follow: angle and thickness mode, point counts, axial fan
            // device type and positive rotation; none depend on the analysis results.
            sw.Write("\tMode=Angle/Thickness\n");
            sw.Write("\tRightHandedCoordSystem\n\n");
            sw.Write("\tBladeOutputPointClustering=BothEnds\n");
            sw.Write("\tNumBladePoints=60\n");
            sw.Write("\tNumLeadingEdgePoints=9\n");
            sw.Write("\tNumTrailingEdgePoints=9\n\n");
            sw.Write("\tCurveDisplayMaximumError=0.00010000\n\n");
            sw.Write("\tDataFromLeToTe\n");
            sw.Write("\tBetaAxialDef\n");
            sw.WriteLine( "\tThicknessIsDimension" );
            sw.Write("\tDeviceType=Fan\n");
            sw.Write("\tConfigurationType=Axial\n");
            sw.Write("\tRotationType=Positive\n");
            // BMunits is upper-cased here, so mm becomes MM, and every coordinate below is
            // converted into that same unit through GetConvertedValue.
            sw.WriteLine ("\tGeometryUnits="+ BMunits.ToUpper());

            sw.Write("End Model\n\n");

            // The hub is written as three linear segments through meridional points 0 to 5, 5 to 6
            // and 6 to 11; each segment repeats its shared end point so the pieces join.
            sw.Write("Begin Meridional\n");
            sw.Write("\tMeridionalControlCurveMode=Normal\n");
            sw.Write("\tSpanByGeom\n");
            sw.Write("\tBegin HubCurve\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            // A hub point at 0.1 m is written as 100 when BMunits is mm.
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[0].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[0].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[5].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[5].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[5].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[5].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[6].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[6].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[6].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[6].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[11].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[11].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd HubCurve\n");

            // The shroud is a single linear segment from point 0 to point 11, so its intermediate
            // points are not exported.
            sw.Write("\tBegin ShroudCurve\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", ShrX[0].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", ShrY[0].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", ShrX[11].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", ShrY[11].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd ShroudCurve\n");

            // Inlet and exhaust curves join hub and shroud at points 0 and 11, closing the
            // meridional outline.
            sw.Write("\tBegin InletCurve\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tBegin Data\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[0].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[0].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", ShrX[0].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", ShrY[0].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd InletCurve\n");

            // The exhaust line reuses hub point 11 and shroud point 11, the same ends as the last
            // hub segment and the shroud line.
            sw.Write("\tBegin ExhaustCurve\n");
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Linear\n");
            sw.Write("\t\t\tBegin Data\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", HubX[11].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", HubY[11].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", ShrX[11].GetConvertedValue(BMunits))
                + "," + String.Format(culture, "{0:0.########}", ShrY[11].GetConvertedValue(BMunits)) + " )\n");
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd ExhaustCurve\n");

            // Only enabled span planes contribute points, so each edge spline passes through
            // between two and five points; a coordinate of 0.25 m prints as 250 with mm units.
            sw.Write("\tBegin LeadingEdgeCurve\n"); // Leading Edge meridional profile
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Spline\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            // The edge points come from the row chosen by Blade; a Blade value other than 0, 1 or
            // 2 leaves the data block empty.
            switch (Blade)
            {
                case 0: // IGV
                    for (int i = 0; i < 5; i++)
                    {
                        // Skipping a disabled plane here keeps the edge curve consistent with the
                        // span layers written below.
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", IGVleadingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", IGVleadingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
                case 1: // Rotor
                    for (int i = 0; i < 5; i++)
                    {
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", RotorLeadingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", RotorLeadingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
                case 2: // OGV
                    for (int i = 0; i < 5; i++)
                    {
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", OGVleadingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", OGVleadingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
            }            
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd LeadingEdgeCurve\n");

            // Trailing edges follow the same plane filter and row choice as the leading edges.
            sw.Write("\tBegin TrailingEdgeCurve\n");// Trailing Edge meridional profile
            sw.Write("\t\tBegin Segment\n");
            sw.Write("\t\t\tCurveType=Spline\n");
            sw.Write("\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\tBegin Data\n");
            switch (Blade)
            {
                case 0: // IGV
                    for (int i = 0; i < 5; i++)
                    {
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", IGVtrailingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", IGVtrailingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
                case 1: // Rotor
                    for (int i = 0; i < 5; i++)
                    {
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", RotorTrailingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", RotorTrailingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
                case 2: // OGV
                    for (int i = 0; i < 5; i++)
                    {
                        if (jsplanes[i])
                        {
                            sw.Write("\t\t\t\t( " + String.Format(culture, "{0:0.########}", OGVtrailingX[i].GetConvertedValue(BMunits))
                                + "," + String.Format(culture, "{0:0.########}", OGVtrailingY[i].GetConvertedValue(BMunits)) + " )\n");
                        }
                    }
                    break;
            }            
            sw.Write("\t\t\tEnd Data\n");
            sw.Write("\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\tEnd Segment\n");
            sw.Write("\tEnd TrailingEdgeCurve\n");

            // Span definition
            for (int i = 0; i < 5; i++)
            {
                // One SpanLayer is written per enabled plane, with its fraction taken from Span at
                // the same index, for example Span[2] for Layer3.
                if (jsplanes[i])
                {
                    sw.Write("\tBegin SpanLayer\n");
                    sw.Write("\t\tName=Layer" + String.Format(culture, "{0:0}", i + 1) + "\n");
                    sw.Write("\t\tOutputLayer=T\n");
                    // These fractions come from the engine's span table, not the fixed quarter
                    // fractions used by the script.
                    sw.Write("\t\tSpanFraction=" + String.Format(culture, "{0:0.########}", Span[i]) + "\n");
                    sw.Write("\tEnd SpanLayer\n");
                }
            }
            sw.Write("End Meridional\n");

            // Fixed blade end settings; none depend on the analysis results.
            sw.Write("Begin Blade\n");
            sw.Write("\tPitchFraction=0.00\n");
            sw.Write("\tLeadingEdgeEndType=Ellipse\n");
            sw.Write("\tHubLE_EllipseRatio=4.00\n");
            sw.Write("\tShrLE_EllipseRatio=4.00\n");
            sw.Write("\tTrailingEdgeEndType=Ellipse\n");
            sw.Write("\tHubLE_EllipseRatio=1.00\n");
            sw.Write("\tShrLE_EllipseRatio=1.00\n");
            sw.Write("\tEllipseAtMean=T\n\n");

            // Each enabled layer gets a two-point beta curve running from 0 to 100 percent of
            // meridional length, with the inlet angle at 0 and the exit angle at 100.
            sw.Write("\tBegin AngleDefinition\n");
            sw.Write("\t\tAngleLocation=MeanLine\n");
            sw.Write("\t\tSpanwiseDistribution=General\n");
            for (int i = 0; i < 5; i++)
            {
                if (jsplanes[i])
                {
                    sw.Write("\t\tBegin AngleCurve\n");
                    sw.Write("\t\t\tLayer=\"Layer" + String.Format(culture, "{0:0}", i + 1) + "\"\n");
                    sw.Write("\t\t\tDefinitionType=BetaCurve\n");
                    sw.Write("\t\t\tHorizDim=PercentMeridionalPrime\n");
                    sw.Write("\t\t\tVertDim=Degree\n");
                    // The row picked here must match the row picked for the edges and thickness,
                    // since all three switch on the same Blade value.
                    switch (Blade)
                    {
                        case 0: // IGV
                            // IGV theta and beta values are written as stored, always from row 0
                            // of the angle lists.
                            sw.Write("\t\t\tLE_Theta=" + String.Format(culture, "{0:0.########}", IGVthetaLE[i]) + "\n");
                            sw.Write("\t\t\tBegin Segment\n");
                            sw.Write("\t\t\t\tCurveType=Spline\n");
                            sw.Write("\t\t\t\tUpstreamControl=Free\n");
                            sw.Write("\t\t\t\tBegin Data\n");
                            sw.Write("\t\t\t\t\t( 0.00," + String.Format(culture, "{0:0.########}", BladeBetaInlet[0][i]) + " )\n");
                            sw.Write("\t\t\t\t\t( 100.00," + String.Format(culture, "{0:0.########}", BladeBetaExit[0][i]) + " )\n");
                            sw.Write("\t\t\t\tEnd Data\n");
                            sw.Write("\t\t\t\tDownstreamControl=Free\n");
                            sw.Write("\t\t\tEnd Segment\n");
                            sw.Write("\t\tEnd AngleCurve\n");
                            break;
                        case 1: // Rotor
                            // Rotor theta and beta are written negated, so a stored inlet angle of
                            // 30 goes out as -30, while IGV and OGV values go out as stored.
                            sw.Write("\t\t\tLE_Theta=" + String.Format(culture, "{0:0.########}", -1 * RotorThetaLE[i]) + "\n");
                            sw.Write("\t\t\tBegin Segment\n");
                            sw.Write("\t\t\t\tCurveType=Spline\n");
                            sw.Write("\t\t\t\tUpstreamControl=Free\n");
                            sw.Write("\t\t\t\tBegin Data\n");
                            // The rotor's angle row is 1 with an IGV and 0 without, the same shift
                            // used for its blade count.
                            if (IGV)
                            {
                                sw.Write("\t\t\t\t\t( 0.00," + String.Format(culture, "{0:0.########}", -1 * BladeBetaInlet[1][i]) + " )\n");
                                sw.Write("\t\t\t\t\t( 100.00," + String.Format(culture, "{0:0.########}", -1 * BladeBetaExit[1][i]) + " )\n");
                            }
                            else
                            {
                                sw.Write("\t\t\t\t\t( 0.00," + String.Format(culture, "{0:0.########}", -1 * BladeBetaInlet[0][i]) + " )\n");
                                sw.Write("\t\t\t\t\t( 100.00," + String.Format(culture, "{0:0.########}", -1 * BladeBetaExit[0][i]) + " )\n");
                            }
                            sw.Write("\t\t\t\tEnd Data\n");
                            sw.Write("\t\t\t\tDownstreamControl=Free\n");
                            sw.Write("\t\t\tEnd Segment\n");
                            sw.Write("\t\tEnd AngleCurve\n");
                            break;
                        case 2: // OGV
                            // OGV theta is written as stored, without the sign change applied to
                            // the rotor.
                            sw.Write("\t\t\tLE_Theta=" + String.Format(culture, "{0:0.########}", OGVthetaLE[i]) + "\n");
                            sw.Write("\t\t\tBegin Segment\n");
                            sw.Write("\t\t\t\tCurveType=Spline\n");
                            sw.Write("\t\t\t\tUpstreamControl=Free\n");
                            sw.Write("\t\t\t\tBegin Data\n");
                            // The OGV angle row is 2 with an IGV and 1 without.
                            if (IGV)
                            {
                                sw.Write("\t\t\t\t\t( 0.00," + String.Format(culture, "{0:0.########}", BladeBetaInlet[2][i]) + " )\n");
                                sw.Write("\t\t\t\t\t( 100.00," + String.Format(culture, "{0:0.########}", BladeBetaExit[2][i]) + " )\n");
                            }
                            else
                            {
                                sw.Write("\t\t\t\t\t( 0.00," + String.Format(culture, "{0:0.########}", BladeBetaInlet[1][i]) + " )\n");
                                sw.Write("\t\t\t\t\t( 100.00," + String.Format(culture, "{0:0.########}", BladeBetaExit[1][i]) + " )\n");
                            }
                            sw.Write("\t\t\t\tEnd Data\n");
                            sw.Write("\t\t\t\tDownstreamControl=Free\n");
                            sw.Write("\t\t\tEnd Segment\n");
                            sw.Write("\t\tEnd AngleCurve\n");
                            break;
                    }
                }
            }
            sw.Write("\tEnd AngleDefinition\n\n");

            // Only two thickness curves are written, Layer1 from the hub table and Layer5 from the
            // shroud table, each with all 21 points; no intermediate layer gets its own curve
            // here.
            sw.Write("\tBegin ThicknessDefinition\n");
            sw.Write("\t\tThicknessType=Normal to Camber Line\n");
            sw.Write("\t\tSpanwiseDistribution=General\n");
            sw.Write("\t\tBegin ThicknessCurve\n");
            sw.Write("\t\t\tLayer=\"Layer1\"\n");
            sw.Write("\t\t\tHorizDim=PercentMeridional\n");
            sw.Write("\t\t\tBegin Segment\n");
            sw.Write("\t\t\t\tCurveType=Spline\n");
            sw.Write("\t\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\t\tBegin Data\n");
            // Hub thickness X is written as stored, while Y is converted to BMunits, so a 0.002 m
            // thickness prints as 2 in mm.
            switch (Blade)
            {
                case 0: // IGV
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", IGVhubThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", IGVhubThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
                case 1: // Rotor
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", RotorHubThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", RotorHubThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
                case 2: // OGV
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", OGVhubThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", OGVhubThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
            }            
            sw.Write("\t\t\t\tEnd Data\n");
            sw.Write("\t\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\t\tEnd Segment\n");
            sw.Write("\t\tEnd ThicknessCurve\n");

            // The shroud curve names Layer5 directly, which matches the always-enabled last plane.
            sw.Write("\t\tBegin ThicknessCurve\n");
            sw.Write("\t\t\tLayer=\"Layer5\"\n");
            sw.Write("\t\t\tHorizDim=PercentMeridional\n");
            sw.Write("\t\t\tBegin Segment\n");
            sw.Write("\t\t\t\tCurveType=Spline\n");
            sw.Write("\t\t\t\tUpstreamControl=Free\n");
            sw.Write("\t\t\t\tBegin Data\n");
            switch (Blade)
            {
                case 0: // IGV
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", IGVshrThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", IGVshrThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
                case 1: // Rotor
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", RotorShrThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", RotorShrThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
                case 2: // OGV
                    for (int i = 0; i < 21; i++)
                    {
                        sw.Write("\t\t\t\t\t( " + String.Format(culture, "{0:0.########}", OGVshrThickX[i])
                            + "," + String.Format(culture, "{0:0.########}", OGVshrThickY[i].GetConvertedValue(BMunits)) + " )\n");
                    }
                    break;
            }            
            sw.Write("\t\t\t\tEnd Data\n");
            sw.Write("\t\t\t\tDownstreamControl=Free\n");
            sw.Write("\t\t\tEnd Segment\n");
            sw.Write("\t\tEnd ThicknessCurve\n");
            sw.Write("\tEnd ThicknessDefinition\n\n");

            sw.Write("End Blade\n");

            // Flushing before closing pushes the buffered text into the file stream.
            sw.Flush();
            file.Close();
        }

        /// <summary>
        /// Method to output a CFDPost or VistaTurbo input file in .jscript or .jsi format.  This file is read direct into CFD-Post via its scripting interface.
        /// The two outputs are the same apart from the first line which tells the script to open either CurveTool (jscript) or CFD-Post (jsi)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filename"></param>
        public void WriteJScript(IFullContext context, string filename)
        {
            // Output the parametric JScript
            WriteJScriptParametric(context, filename);
        }

        /// <summary>
        /// Method to output a CFDPost input file in .jscript format.  This file is read direct into CFD-Post via its scripting interface.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filename"></param>
        private void WriteJScriptParametric(IFullContext context, string filename)
        {
            // FileMode.Create truncates any existing file; the script text is complete only after
            // the flush and close at the end.
            FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(file);

            // en-US formatting keeps a dot decimal separator in the script numbers, which the
            // script's own number literals also use.
            IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
            // The plane switches are used here only to build the LayerDef flags; edge and
            // thickness data are written for all five layers.
            List<bool> jsplanes = new List<bool> {true, Layer1, Layer2, Layer3, true}; // 0 is dummy hub plane

            sw.BaseStream.Seek(0, SeekOrigin.Begin);

            // This function operates in much the same way as the planeSketchPlane/derivedPlane.  CFD-Post does not retain
            // scripting commands in the project storage, so the script must have all functions and input data defined as
            // an independent document.

            // First, write all functions that this script requires
            // Write coordinate constructor function
            sw.Write("\r\n" +
"// Coordinates constructor function\r\n" +
"function coord(X, Y)\r\n" +
"{\r\n"+
"  this.X = X;\r\n" +
"  this.Y = Y;\r\n"+
"}\r\n"+
"\r\n");
            // Define parameters

            // Hub Definition
            sw.Write("//Hub Definition Coords\r\n"+
"var Hub = new Array();\r\n"+
"Hub[0] = new coord(" + String.Format( culture, "{0:0.########}", HubX[0].GetConvertedValue( BMunits ) ) + ", " + String.Format( culture, "{0:0.########}", HubY[0].GetConvertedValue( BMunits ) ) + ");\r\n" +
"Hub[1] = new coord(" + String.Format( culture, "{0:0.########}", HubX[5].GetConvertedValue( BMunits ) ) + ", " + String.Format( culture, "{0:0.########}", HubY[5].GetConvertedValue( BMunits ) ) + ");\r\n" +
"Hub[2] = new coord(" + String.Format( culture, "{0:0.########}", HubX[6].GetConvertedValue( BMunits ) ) + ", " + String.Format( culture, "{0:0.########}", HubY[6].GetConvertedValue( BMunits ) ) + ");\r\n" +
"Hub[3] = new coord(" + String.Format( culture, "{0:0.########}", HubX[11].GetConvertedValue( BMunits ) ) + ", " + String.Format( culture, "{0:0.########}", HubY[11].GetConvertedValue( BMunits ) ) + ");\r\n" +
"\r\n");

            // Shroud Definition
            sw.Write("//Shroud Definition Coords\r\n" +
"var Shr = new Array();\r\n" +
"Shr[0] = new coord(" + String.Format(culture, "{0:0.########}", ShrX[0].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", ShrY[0].GetConvertedValue(BMunits)) + ");\r\n" +
"Shr[1] = new coord(" + String.Format(culture, "{0:0.########}", ShrX[11].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", ShrY[11].GetConvertedValue(BMunits)) + ");\r\n" +
"\r\n");

            // Spanwise Layers
            sw.WriteLine("//Spanwise Layers\r\n" +
"var Layer = new Array();\r\n" +
"Layer[0] = 0.0;\r\n" +
"Layer[1] = 0.25;\r\n" +
"Layer[2] = 0.5;\r\n" +
"Layer[3] = 0.75;\r\n" +
"Layer[4] = 1.0;\r\n");

            // Span fractions (plots)
            sw.WriteLine("var LayerDef = new Array();");
            // LayerDef gets 1 for each enabled plane and 0 otherwise; the script's camberline
            // loops assign it to Defined for each layer, so with only Layer2 off the array reads
            // 1, 1, 0, 1, 1.
            for (int i = 0; i < 5; i++)
            {
                if (jsplanes[i])
                {
                    sw.WriteLine("LayerDef["+i+"] = 1;");
                }
                else
                {
                    sw.WriteLine("LayerDef[" + i + "] = 0;");
                }                
            }

            // IGV
            if (IGV)
            {
                // IGV data is only written when IGV is true, and every later script block that
                // names IGV variables is guarded by the same flag, so the script never refers to
                // IGV arrays that were not declared.
                sw.WriteLine("//IGV");
                // The IGV is always the first row when present, so its count is NMain[0].
                sw.WriteLine("var IGVBlades = " + String.Format(culture, "{0:0}", NMain[0]));
                sw.WriteLine("");
                // Leading Edge Plane
                sw.WriteLine("//Leading Edge Definition Coords");
                sw.WriteLine("var IGVLE = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    // All five streamline points are written whatever the layer switches say,
                    // because the edge splines in the script always loop over five points.
                    sw.WriteLine("IGVLE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", IGVleadingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", IGVleadingY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");

                // Trailing Edge Plane
                sw.WriteLine("//Trailing Edge Definition Coords");
                sw.WriteLine("var IGVTE = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    sw.WriteLine("IGVTE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", IGVtrailingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", IGVtrailingY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");

                // Blade Angles
                sw.WriteLine("//Blade Angles");
                sw.WriteLine("var IGVLETheta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    // IGV theta values go into the script unchanged.
                    sw.WriteLine("IGVLETheta[" + i + "] = " + String.Format(culture, "{0:0.########}", IGVthetaLE[i]));
                }
                sw.WriteLine("");

                sw.WriteLine("var IGVLEBeta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    // Each beta entry is a coord whose X is the percent meridional position, 0 for
                    // the inlet and 100 for the exit below, and whose Y is the angle.
                    sw.WriteLine("IGVLEBeta[" + i + "] = new coord(0.0, " + String.Format(culture, "{0:0.########}", BladeBetaInlet[0][i]) + ");");
                }
                sw.WriteLine("");

                sw.WriteLine("var IGVTEBeta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    sw.WriteLine("IGVTEBeta[" + i + "] = new coord(100.0, " + String.Format(culture, "{0:0.########}", BladeBetaExit[0][i]) + ");");
                }
                sw.WriteLine("");

                // Blade thickness definition
                sw.WriteLine("//Thicknesses");
                // Thickness tables for hub and shroud are written in full so the script can
                // interpolate between them per layer.
                sw.WriteLine("IGVThkHub = new Array();");
                for (int i = 0; i < 21; i++)
                {
                    // X is written as a plain float and Y converted to BMunits, so the blended
                    // thicknesses come out in the script's units.
                    sw.WriteLine("IGVThkHub[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", IGVhubThickX[i]) + ", " + String.Format(culture, "{0:0.########}", IGVhubThickY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");
                sw.WriteLine("IGVThkShr = new Array();");
                for (int i = 0; i < 21; i++)
                {
                    sw.WriteLine("IGVThkShr[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", IGVshrThickX[i]) + "," + String.Format(culture, "{0:0.########}", IGVshrThickY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");
                sw.WriteLine("");
            }

            // Rotor
            sw.WriteLine("//Rotor");
            // The rotor count slot shifts with IGV: NMain[1] with an IGV, NMain[0] without.
            if (IGV)
            {
                sw.WriteLine("var RotorBlades = " + String.Format(culture, "{0:0}", NMain[1]));
            }
            else
            {
                sw.WriteLine("var RotorBlades = " + String.Format(culture, "{0:0}", NMain[0]));
            }
            sw.WriteLine("");
            sw.WriteLine("//Leading Edge Definition Coords");
            sw.WriteLine("var RotorLE = new Array();");
            for (int i = 0; i < 5; i++)
            {
                sw.WriteLine("RotorLE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", RotorLeadingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", RotorLeadingY[i].GetConvertedValue(BMunits)) + ");");
            }
            sw.WriteLine("");

            // Trailing Edge Plane
            sw.WriteLine("//Trailing Edge Definition Coords");
            sw.WriteLine("var RotorTE = new Array();");
            for (int i = 0; i < 5; i++)
            {
                sw.WriteLine("RotorTE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", RotorTrailingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", RotorTrailingY[i].GetConvertedValue(BMunits)) + ");");
            }
            sw.WriteLine("");

            // Blade Angles
            sw.WriteLine("//Blade Angles");
            sw.WriteLine("var RotorLETheta = new Array();");
            for (int i = 0; i < 5; i++)
            {
                // Rotor theta is negated here, matching the blade file, so a stored 5 is written
                // as -5.
                sw.WriteLine("RotorLETheta[" + i + "] = " + String.Format(culture, "{0:0.########}", -1 * RotorThetaLE[i]));
            }
            sw.WriteLine("");

            sw.WriteLine("var RotorLEBeta = new Array();");
            for (int i = 0; i < 5; i++)
            {
                // The rotor's angle row is 1 with an IGV and 0 without, and each angle is negated.
                if (IGV)
                {
                    sw.WriteLine("RotorLEBeta[" + i + "] = new coord(0.0, " + String.Format(culture, "{0:0.########}", -1 * BladeBetaInlet[1][i]) + ");");
                }
                else
                {
                    sw.WriteLine("RotorLEBeta[" + i + "] = new coord(0.0, " + String.Format(culture, "{0:0.########}", -1 * BladeBetaInlet[0][i]) + ");");
                }
            }
            sw.WriteLine("");

            sw.WriteLine("var RotorTEBeta = new Array();");
            for (int i = 0; i < 5; i++)
            {
                if (IGV)
                {
                    sw.WriteLine("RotorTEBeta[" + i + "] = new coord(100.0, " + String.Format(culture, "{0:0.########}", -1 * BladeBetaExit[1][i]) + ");");
                }
                else
                {
                    sw.WriteLine("RotorTEBeta[" + i + "] = new coord(100.0, " + String.Format(culture, "{0:0.########}", -1 * BladeBetaExit[0][i]) + ");");
                }
            }
            sw.WriteLine("");

            // Blade thickness definition
            sw.WriteLine("//Thicknesses");
            sw.WriteLine("RotorThkHub = new Array();");
            for (int i = 0; i < 21; i++)
            {
                sw.WriteLine("RotorThkHub[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", RotorHubThickX[i]) + ", " + String.Format(culture, "{0:0.########}", RotorHubThickY[i].GetConvertedValue(BMunits)) + ");");
            }
            sw.WriteLine("");
            sw.WriteLine("RotorThkShr = new Array();");
            for (int i = 0; i < 21; i++)
            {
                sw.WriteLine("RotorThkShr[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", RotorShrThickX[i]) + "," + String.Format(culture, "{0:0.########}", RotorShrThickY[i].GetConvertedValue(BMunits)) + ");");
            }
            sw.WriteLine("");
            sw.WriteLine("");

            //OGV
            if (OGV)
            {
                // OGV arrays are only written when OGV is true, matching the guarded OGV sketch,
                // constraint and blade blocks below.
                sw.WriteLine("//OGV");
                // The OGV count slot is NMain[2] with an IGV and NMain[1] without.
                if (IGV)
                {
                    sw.WriteLine("var OGVBlades = " + String.Format(culture, "{0:0}", NMain[2]));
                }
                else
                {
                    sw.WriteLine("var OGVBlades = " + String.Format(culture, "{0:0}", NMain[1]));
                }
                sw.WriteLine("");
                // Leading Edge Plane
                sw.WriteLine("//Leading Edge Definition Coords");
                sw.WriteLine("var OGVLE = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    sw.WriteLine("OGVLE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", OGVleadingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", OGVleadingY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");

                // Trailing Edge Plane
                sw.WriteLine("//Trailing Edge Definition Coords");
                sw.WriteLine("var OGVTE = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    sw.WriteLine("OGVTE[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", OGVtrailingX[i].GetConvertedValue(BMunits)) + ", " + String.Format(culture, "{0:0.########}", OGVtrailingY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");

                // Blade Angles
                sw.WriteLine("//Blade Angles");
                sw.WriteLine("var OGVLETheta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    sw.WriteLine("OGVLETheta[" + i + "] = " + String.Format(culture, "{0:0.########}", OGVthetaLE[i]));
                }
                sw.WriteLine("");

                sw.WriteLine("var OGVLEBeta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    if (IGV)
                    {
                        sw.WriteLine("OGVLEBeta[" + i + "] = new coord(0.0, " + String.Format(culture, "{0:0.########}", BladeBetaInlet[2][i]) + ");");
                    }
                    else
                    {
                        sw.WriteLine("OGVLEBeta[" + i + "] = new coord(0.0, " + String.Format(culture, "{0:0.########}", BladeBetaInlet[1][i]) + ");");
                    }
                }
                sw.WriteLine("");

                sw.WriteLine("var OGVTEBeta = new Array();");
                for (int i = 0; i < 5; i++)
                {
                    if (IGV)
                    {
                        sw.WriteLine("OGVTEBeta[" + i + "] = new coord(100.0, " + String.Format(culture, "{0:0.########}", BladeBetaExit[2][i]) + ");");
                    }
                    else
                    {
                        sw.WriteLine("OGVTEBeta[" + i + "] = new coord(100.0, " + String.Format(culture, "{0:0.########}", BladeBetaExit[1][i]) + ");");
                    }
                }
                sw.WriteLine("");

                // Blade thickness definition
                sw.WriteLine("//Thicknesses");
                sw.WriteLine("OGVThkHub = new Array();");
                for (int i = 0; i < 21; i++)
                {
                    sw.WriteLine("OGVThkHub[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", OGVhubThickX[i]) + ", " + String.Format(culture, "{0:0.########}", OGVhubThickY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");
                sw.WriteLine("OGVThkShr = new Array();");
                for (int i = 0; i < 21; i++)
                {
                    sw.WriteLine("OGVThkShr[" + i + "] = new coord(" + String.Format(culture, "{0:0.########}", OGVshrThickX[i]) + "," + String.Format(culture, "{0:0.########}", OGVshrThickY[i].GetConvertedValue(BMunits)) + ");");
                }
                sw.WriteLine("");
                sw.WriteLine("");
            }
            
            // Define plane sketch function
            sw.WriteLine(
"\r\n" +
"function planeSketchesOnly (p)\r\n" +
"{\r\n" +
"  //Plane\r\n" +
"  p.Plane = agb.GetActivePlane();\r\n" +
"  p.Origin = p.Plane.GetOrigin();\r\n" +
"  p.XAxis = p.Plane.GetXAxis();\r\n" +
"  p.YAxis = p.Plane.GetYAxis();\r\n" +
"  \r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkHub = p.Plane.NewSketch();\r\n" +
"  p.SkHub.Name = \"HubContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkHub)\r\n" +
"  {\r\n" +
"  p.PtHub0 = ConstructionPoint(Hub[0].X, Hub[0].Y);\r\n" +
"  p.PtHub1 = ConstructionPoint(Hub[1].X, Hub[1].Y);\r\n" +
"  p.PtHub2 = ConstructionPoint(Hub[2].X, Hub[2].Y);\r\n" +
"  p.PtHub3 = ConstructionPoint(Hub[3].X, Hub[3].Y);\r\n" +
"  \r\n" +
"  p.LnHub0 = Line(Hub[0].X, Hub[0].Y, Hub[1].X, Hub[1].Y);\r\n" +
"  p.LnHub1 = Line(Hub[1].X, Hub[1].Y, Hub[2].X, Hub[2].Y);\r\n" +
"  p.LnHub2 = Line(Hub[2].X, Hub[2].Y, Hub[3].X, Hub[3].Y);\r\n" +
"  }\r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkShroud = p.Plane.NewSketch();\r\n" +
"  p.SkShroud.Name = \"ShroudContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkShroud)\r\n" +
"  {\r\n" +
"  p.PtShr0 = ConstructionPoint(Shr[0].X, Shr[0].Y);\r\n" +
"  p.PtShr1 = ConstructionPoint(Shr[1].X, Shr[1].Y);\r\n" +
"  \r\n" +
"  p.LnShr0 = Line(Shr[0].X, Shr[0].Y, Shr[1].X, Shr[1].Y);\r\n" +
"  }\r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkInlet = p.Plane.NewSketch();\r\n" +
"  p.SkInlet.Name = \"InletContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkInlet)\r\n" +
"  {\r\n" +
"  p.LnInlet = Line(Hub[0].X, Hub[0].Y, Shr[0].X, Shr[0].Y);\r\n" +
"  }\r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkOutlet = p.Plane.NewSketch();\r\n" +
"  p.SkOutlet.Name = \"OutletContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkOutlet)\r\n" +
"  {\r\n" +
"  p.LnOutlet = Line(Hub[3].X, Hub[3].Y, Shr[1].X, Shr[1].Y);\r\n" +
"  }\r\n");
            // The IGV sketch blocks are appended inside planeSketchesOnly only when the IGV
            // exists; the rotor blocks after them are unconditional, so the function body is built
            // in three conditional pieces.
            if (IGV)
            {
                sw.WriteLine(
"\r\n" +
"  //Sketch\r\n" +
"  p.SkIGVLE = p.Plane.NewSketch();\r\n" +
"  p.SkIGVLE.Name = \"IGVLEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkIGVLE)\r\n" +
"  {\r\n" +
"    p.SpIGVLE = SplineBegin();\r\n" +
"    with(p.SpIGVLE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(IGVLE[n].X, IGVLE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();\r\n" +
"    }\r\n" +
"  }\r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkIGVTE = p.Plane.NewSketch();\r\n" +
"  p.SkIGVTE.Name = \"IGVTEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkIGVTE)\r\n" +
"  {\r\n" +
"    p.SpIGVTE = SplineBegin();\r\n" +
"    with(p.SpIGVTE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(IGVTE[n].X, IGVTE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();\r\n" +
"    }\r\n" +
"  }\r\n");
            }
            // Rotor edge sketches are always emitted, each a spline through the five RotorLE or
            // RotorTE points.
            sw.WriteLine(
"\r\n" +
"  //Sketch\r\n" +
"  p.SkRotorLE = p.Plane.NewSketch();\r\n" +
"  p.SkRotorLE.Name = \"RotorLEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkRotorLE)\r\n" +
"  {\r\n" +
"    p.SpRotorLE = SplineBegin();\r\n" +
"    with(p.SpRotorLE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(RotorLE[n].X, RotorLE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();    \r\n" +
"    }\r\n" +
"  }\r\n" +
"  \r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkRotorTE = p.Plane.NewSketch();\r\n" +
"  p.SkRotorTE.Name = \"RotorTEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkRotorTE)\r\n" +
"  {\r\n" +
"    p.SpRotorTE = SplineBegin();\r\n" +
"    with(p.SpRotorTE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(RotorTE[n].X, RotorTE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();    \r\n" +
"    }\r\n" +
"  }\r\n");

            // If OGV exists then add it .... always need "hub"
            if (OGV)
            {
                // OGV edge sketches are emitted only with an OGV, using the same five-point spline
                // pattern.
                sw.WriteLine(
"\r\n" +
"  //Sketch\r\n" +
"  p.SkOGVLE = p.Plane.NewSketch();\r\n" +
"  p.SkOGVLE.Name = \"OGVLEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkOGVLE)\r\n" +
"  {\r\n" +
"    p.SpOGVLE = SplineBegin();\r\n" +
"    with(p.SpOGVLE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(OGVLE[n].X, OGVLE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();\r\n" +
"    }\r\n" +
"  }\r\n" +
"  \r\n" +
"  \r\n" +
"  //Sketch\r\n" +
"  p.SkOGVTE = p.Plane.NewSketch();\r\n" +
"  p.SkOGVTE.Name = \"OGVTEContour\";\r\n" +
"  \r\n" +
"  //Edges\r\n" +
"  with (p.SkOGVTE)\r\n" +
"  {\r\n" +
"    p.SpOGVTE = SplineBegin();\r\n" +
"    with(p.SpOGVTE)\r\n" +
"    {\r\n" +
"      SplineFlexibility = agc.Yes;\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 5; n++)\r\n" +
"      {\r\n" +
"       SplineXY(OGVTE[n].X, OGVTE[n].Y);\r\n" +
"      }\r\n" +
"      SplineFitPtEnd();\r\n" +
"    }\r\n" +
"  }\r\n" +
"\r\n");
            }
            // Coincident constraints join the adjacent hub lines and tie the inlet and outlet
            // lines to the hub and shroud ends, so the sketches form one closed outline before
            // EvalDimCons runs.
            sw.WriteLine(
"\r\n" +
"//Dimensions and/or constraints\r\n" +
"with (p.Plane)\r\n" +
"{\r\n" +
" //Constraints\r\n" +
"  //Annulus\r\n" +
"  CoincidentCon(p.LnHub0.End, Hub[1].X, Hub[1].Y,\r\n" +
"\t\t        p.LnHub1.Base, Hub[1].X, Hub[1].Y);\r\n" +
"  CoincidentCon(p.LnHub1.End, Hub[2].X, Hub[2].Y,\r\n" +
"\t\t        p.LnHub2.Base, Hub[2].X, Hub[2].Y);\r\n" +
"  CoincidentCon(p.LnHub0.Base, Hub[0].X, Hub[0].Y,\r\n" +
"\t\t        p.LnInlet.Base, Hub[0].X, Hub[0].Y);\r\n" +
"  CoincidentCon(p.LnShr0.Base, Shr[0].X, Shr[0].Y,\r\n" +
"\t\t        p.LnInlet.End, Shr[0].X, Shr[0].Y);\r\n" +
"  CoincidentCon(p.LnHub2.End, Hub[3].X, Hub[3].Y,\r\n" +
"\t\t        p.LnOutlet.Base, Hub[3].X, Hub[3].Y);\r\n" +
"  CoincidentCon(p.LnShr0.End, Shr[1].X, Shr[1].Y,\r\n" +
"\t\t        p.LnOutlet.End, Shr[1].X, Shr[1].Y);\r\n");

            // Write constraints according to which blade rows are going to be output
            if (IGV)
            {
                // The IGV edge splines are pinned at their first point to the first hub line and
                // at their fifth point to the shroud line; the rotor uses the second hub line and
                // the OGV the third.
                sw.WriteLine(
"\r\n" +
"  //IGV\r\n" +
"  CoincidentCon(p.SpIGVLE.Base, IGVLE[0].X, IGVLE[0].Y,\r\n" +
"\t\t        p.LnHub0, IGVLE[0].X, IGVLE[0].Y);\r\n" +
"  CoincidentCon(p.SpIGVLE.End, IGVLE[4].X, IGVLE[4].Y,\r\n" +
"\t\t        p.LnShr0, IGVLE[4].X, IGVLE[4].Y);\r\n" +
"  CoincidentCon(p.SpIGVTE.Base, IGVTE[0].X, IGVTE[0].Y,\r\n" +
"\t\t        p.LnHub0, IGVTE[0].X, IGVTE[0].Y);\r\n" +
"  CoincidentCon(p.SpIGVTE.End, IGVTE[4].X, IGVTE[4].Y,\r\n" +
"\t\t        p.LnShr0, IGVTE[4].X, IGVTE[4].Y);\r\n");
            }
            // The rotor edges are always constrained to the second hub line and the shroud line.
            sw.WriteLine(
"\r\n" +
"  //Rotor\r\n" +
"  CoincidentCon(p.SpRotorLE.Base, RotorLE[0].X, RotorLE[0].Y,\r\n" +
"\t\t        p.LnHub1, RotorLE[0].X, RotorLE[0].Y);\r\n" +
"  CoincidentCon(p.SpRotorLE.End, RotorLE[4].X, RotorLE[4].Y,\r\n" +
"\t\t        p.LnShr0, RotorLE[4].X, RotorLE[4].Y);\r\n" +
"  CoincidentCon(p.SpRotorTE.Base, RotorTE[0].X, RotorTE[0].Y,\r\n" +
"\t\t        p.LnHub1, RotorTE[0].X, RotorTE[0].Y);\r\n" +
"  CoincidentCon(p.SpRotorTE.End, RotorTE[4].X, RotorTE[4].Y,\r\n" +
"\t\t        p.LnShr0, RotorTE[4].X, RotorTE[4].Y);\r\n");
            // The OGV edges are constrained to the third hub line only when the OGV sketches
            // exist.
            if (OGV)
            {
                sw.WriteLine(
"\r\n" +
"  //OGV\r\n" +
"  CoincidentCon(p.SpOGVLE.Base, OGVLE[0].X, OGVLE[0].Y,\r\n" +
"\t\t        p.LnHub2, OGVLE[0].X, OGVLE[0].Y);\r\n" +
"  CoincidentCon(p.SpOGVLE.End, OGVLE[4].X, OGVLE[4].Y,\r\n" +
"\t\t        p.LnShr0, OGVLE[4].X, OGVLE[4].Y);\r\n" +
"  CoincidentCon(p.SpOGVTE.Base, OGVTE[0].X, OGVTE[0].Y,\r\n" +
"\t\t        p.LnHub2, OGVTE[0].X, OGVTE[0].Y);\r\n" +
"  CoincidentCon(p.SpOGVTE.End, OGVTE[4].X, OGVTE[4].Y,\r\n" +
"\t\t        p.LnShr0, OGVTE[4].X, OGVTE[4].Y);\r\n");
            }
            // Closes planeSketchesOnly, then writes the mainline: it shows an error box when the
            // blade editor add-in is unavailable, otherwise sets units from the integer value of
            // BMunitsOption, builds the rotated meridional plane and flow path, and inserts span
            // layers at the fixed fractions 0.25, 0.5 and 0.75.
            sw.WriteLine(
"\r\n" +
"}\r\n" +
"\r\n" +
"p.Plane.EvalDimCons();\r\n" +
"\r\n" +
"return p;\r\n" +
"}\r\n" +
"//End Plane JScript function: planeSketchesOnly\r\n" +
"\r\n" +
"// Start of the script mainline\r\n" +
"\r\n" +
"var bg = ag.wb.AddinManager.Addin(\"BladeEditor\");\r\n"+
"if (!bg || !bg.PagePath)\r\n"+
"{\r\n"+
"  var messagestring = ag.stringTable.String(\"ID_BM_NOT_AVAILABLE\");\r\n"+
"  var captionstring = ag.stringTable.String(\"MelmedexWorkBench\");\r\n"+
"  ag.guiScript.wbErrorMsgBox(messagestring, captionstring);\r\n"+
"}\r\n"+
"else\r\n"+
"{\r\n"+
"  var BMScript = bg.BMScript;\r\n" +
"\r\n" +
"  //Set units\r\n" +
"  ag.m.setUnits(" + ((int)BMunitsOption) + ", 0, 0);\r\n" +
"\r\n" +
"  // Turn off autoconstraints\r\n"+
"  BMScript.bm.bg.SetDMAutoCon(0, 0);\r\n"+
"\r\n"+
"  // Create the Meridional Plane\r\n"+
"  var MerPlane = agb.PlaneFromPlane(agb.GetXYPlane());\r\n"+
"  with (MerPlane)\r\n"+
"  {\r\n"+
"    Name = \"MerPlane1\";\r\n"+
"    AddTransform(agc.XformGlobalYRotate, -90);\r\n"+
"    AddTransform(agc.XformGlobalZRotate, -90);\r\n"+
"  }\r\n"+
"  agb.Regen();\r\n"+
"  agb.SetActivePlane(MerPlane);\r\n"+
"\r\n"+
"  // Create the meridional contours\r\n"+
"  var ps1 = planeSketchesOnly(new Object());\r\n" +
"\r\n" +
"  // Create the flow path feature\r\n" +
"  var host = BMScript.CreateFlowPath();\r\n" +
"  var flowpath = host.GetListviewObject();\r\n" +
"  with (flowpath)\r\n" +
"  {\r\n"+
"    RotationDirection = 1;\r\n"+
"    DeviceType = 3;\r\n"+
"    PutHubContour(ps1.SkHub);\r\n"+
"    PutShroudContour(ps1.SkShroud);\r\n"+
"    PutInletContour(ps1.SkInlet);\r\n"+
"    PutOutletContour(ps1.SkOutlet);\r\n"+
"  }\r\n"+
"  agb.Regen(); // update the model\r\n"+
"\r\n"+
"  with (flowpath)\r\n"+
"  {\r\n"+
"    InsertSpanLayer(Layer[1]);\r\n"+
"    InsertSpanLayer(Layer[2]);\r\n"+
"    InsertSpanLayer(Layer[3]);\r\n"+
"  }\r\n"+
"  agb.Regen(); // update the model\r\n");
            // Write blade rows according to which are required to be output
            if (IGV)
            {
                // Thickness at each layer is blended linearly between the hub and shroud tables by
                // Layer[m]; for example a hub value of 2 mm and a shroud value of 1 mm at Layer[1]
                // = 0.25 give 2 times 0.75 plus 1 times 0.25, which is 1.75 mm.
                sw.WriteLine(
"\r\n"+
"\r\n"+
"  // Create the blade feature for the IGV\r\n"+
"  host = BMScript.CreateBlade();\r\n"+
"  var IGVBlade = host.GetListviewObject();\r\n"+
"  IGVBlade.Name = \"IGV\";\r\n"+
"  IGVBlade.PutFlowPath(flowpath);\r\n"+
"  IGVBlade.BladeType = 1; // Stator\r\n"+
"  IGVBlade.NumBladeSet = IGVBlades;\r\n"+
"  IGVBlade.PutLEContour(ps1.SkIGVLE);\r\n"+
"  IGVBlade.PutTEContour(ps1.SkIGVTE);\r\n"+
"  IGVBlade.LEDetails.LEEndType = 0; // ellipse\r\n"+
"  IGVBlade.LEDetails.LERatioAtHub = 4;\r\n"+
"  IGVBlade.LEDetails.LERatioAtShroud = 4;\r\n"+
"  IGVBlade.TEDetails.TEEndType = 0; // ellipse\r\n"+
"  IGVBlade.TEDetails.TERatioAtHub = 1;\r\n"+
"  IGVBlade.TEDetails.TERatioAtShroud = 1;\r\n"+
"\r\n"+
"  agb.Regen(); // update the model\r\n"+
"\r\n"+
"  // Setup the Camberlines for the IGV\r\n"+
"  var IGVCmbThkDetails = IGVBlade.CmbThkDefDetails;\r\n"+
"  for(var m = 0; m < 5; m++)\r\n"+
"  {\r\n"+
"    var IGVCam = IGVCmbThkDetails.GetCmbThkDef(m);\r\n"+
"    IGVCam.Defined = LayerDef[m];\r\n"+
"    var IGVAngleDef = IGVCam.GetCamberline();\r\n"+
"    with(IGVAngleDef)\r\n"+
"    {\r\n"+
"      AngleDefType = 1; // switch to beta\r\n"+
"      ThetaReference = 0;\r\n"+
"      ThetaAtRef = IGVLETheta[m];\r\n"+
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 2);\r\n"+
"      SetControlPoint(0, 0, 0, IGVLEBeta[m].X, IGVLEBeta[m].Y);\r\n"+
"      SetControlPoint(0, 0, 1, IGVTEBeta[m].X, IGVTEBeta[m].Y);\r\n"+
"    }\r\n"+
"    var IGVThickDef = IGVCam.GetThickness();\r\n"+
"    with(IGVThickDef)\r\n"+
"    {\r\n"+
"      ThicknessDefType = 1; //Normal to Camberline on Layer Surface\r\n"+
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 21);\r\n"+
"      var n = 0;\r\n"+
"      for(n = 0; n < 21; n++)\r\n"+
"      {\r\n"+
"        SetControlPoint(0, 0, n,\r\n"+
"                        IGVThkHub[n].X * (1.0 - Layer[m]) + IGVThkShr[n].X * Layer[m],\r\n"+
"                        IGVThkHub[n].Y * (1.0 - Layer[m]) + IGVThkShr[n].Y * Layer[m]);\r\n"+
"      }\r\n"+
"    }\r\n"+
"  }\r\n"+
"  agb.Regen(); // update the model\r\n");
            }
            // The rotor blade is always created, with the same camberline and thickness setup as
            // the stators, reading the negated rotor angle arrays.
            sw.WriteLine(
"\r\n" +
"\r\n" +
"  // Create the blade feature for the Rotor\r\n" +
"  host = BMScript.CreateBlade();\r\n" +
"  var RotorBlade = host.GetListviewObject();\r\n" +
"  RotorBlade.Name = \"Rotor\";\r\n" +
"  RotorBlade.PutFlowPath(flowpath);\r\n" +
"  RotorBlade.BladeType = 0; // Rotor\r\n" +
"  RotorBlade.NumBladeSet = RotorBlades;\r\n" +
"  RotorBlade.PutLEContour(ps1.SkRotorLE);\r\n" +
"  RotorBlade.PutTEContour(ps1.SkRotorTE);\r\n" +
"  RotorBlade.LEDetails.LEEndType = 0; // ellipse\r\n" +
"  RotorBlade.LEDetails.LERatioAtHub = 4;\r\n" +
"  RotorBlade.LEDetails.LERatioAtShroud = 4;\r\n" +
"  RotorBlade.TEDetails.TEEndType = 0; // ellipse\r\n" +
"  RotorBlade.TEDetails.TERatioAtHub = 1;\r\n" +
"  RotorBlade.TEDetails.TERatioAtShroud = 1;\r\n" +
"\r\n" +
"  agb.Regen(); // update the model\r\n" +
"\r\n" +
"  // Setup the Camberlines for the Rotor\r\n" +
"  var RotorCmbThkDetails = RotorBlade.CmbThkDefDetails;\r\n" +
"  for(var m = 0; m < 5; m++)\r\n" +
"  {\r\n" +
"    var RotorCam = RotorCmbThkDetails.GetCmbThkDef(m);\r\n" +
"    RotorCam.Defined = LayerDef[m];\r\n" +
"    var RotorAngleDef = RotorCam.GetCamberline();\r\n" +
"    with(RotorAngleDef)\r\n" +
"    {\r\n" +
"      AngleDefType = 1; // switch to beta\r\n" +
"      ThetaReference = 0;\r\n" +
"      ThetaAtRef = RotorLETheta[m];\r\n" +
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 2);\r\n" +
"      SetControlPoint(0, 0, 0, RotorLEBeta[m].X, RotorLEBeta[m].Y);\r\n" +
"      SetControlPoint(0, 0, 1, RotorTEBeta[m].X, RotorTEBeta[m].Y);\r\n" +
"    }\r\n" +
"    RotorThickDef = RotorCam.GetThickness();\r\n" +
"    with(RotorThickDef)\r\n" +
"    {\r\n" +
"      ThicknessDefType = 1; //Normal to Camberline on Layer Surface\r\n" +
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 21);\r\n" +
"      for(var n = 0; n < 21; n++)\r\n" +
"      {\r\n" +
"        SetControlPoint(0, 0, n,\r\n" +
"                        RotorThkHub[n].X * (1.0 - Layer[m]) + RotorThkShr[n].X * Layer[m],\r\n" +
"                        RotorThkHub[n].Y * (1.0 - Layer[m]) + RotorThkShr[n].Y * Layer[m]);\r\n" +
"      }\r\n" +
"    }\r\n" +
"  }\r\n" +
"  agb.Regen(); // update the model\r\n");
            // The OGV blade is created only with an OGV, using the OGV edge sketches and angle
            // arrays.
            if (OGV)
            {
                sw.WriteLine(
"\r\n" +
"\r\n" +
"  // Create the blade feature for the OGV\r\n" +
"  host = BMScript.CreateBlade();\r\n" +
"  var OGVBlade = host.GetListviewObject();\r\n" +
"  OGVBlade.Name = \"OGV\";\r\n" +
"  OGVBlade.PutFlowPath(flowpath);\r\n" +
"  OGVBlade.BladeType = 1; // Stator\r\n" +
"  OGVBlade.NumBladeSet = OGVBlades;\r\n" +
"  OGVBlade.PutLEContour(ps1.SkOGVLE);\r\n" +
"  OGVBlade.PutTEContour(ps1.SkOGVTE);\r\n" +
"  OGVBlade.LEDetails.LEEndType = 0; // ellipse\r\n" +
"  OGVBlade.LEDetails.LERatioAtHub = 4;\r\n" +
"  OGVBlade.LEDetails.LERatioAtShroud = 4;\r\n" +
"  OGVBlade.TEDetails.TEEndType = 0; // ellipse\r\n" +
"  OGVBlade.TEDetails.TERatioAtHub = 1;\r\n" +
"  OGVBlade.TEDetails.TERatioAtShroud = 1;\r\n" +
"\r\n" +
"  agb.Regen(); // update the model\r\n" +
"\r\n" +
"  // Setup the Camberlines for the IGV\r\n" +
"  var OGVCmbThkDetails = OGVBlade.CmbThkDefDetails;\r\n" +
"  for(var m = 0; m < 5; m++)\r\n" +
"  {\r\n" +
"    var OGVCam = OGVCmbThkDetails.GetCmbThkDef(m);\r\n" +
"    OGVCam.Defined = LayerDef[m];\r\n" +
"    var OGVAngleDef = OGVCam.GetCamberline();\r\n" +
"    with(OGVAngleDef)\r\n" +
"    {\r\n" +
"      AngleDefType = 1; // switch to beta\r\n" +
"      ThetaReference = 0;\r\n" +
"      ThetaAtRef = OGVLETheta[m];\r\n" +
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 2);\r\n" +
"      SetControlPoint(0, 0, 0, OGVLEBeta[m].X, OGVLEBeta[m].Y);\r\n" +
"      SetControlPoint(0, 0, 1, OGVTEBeta[m].X, OGVTEBeta[m].Y);\r\n" +
"    }\r\n" +
"    OGVThickDef = OGVCam.GetThickness();\r\n" +
"    with(OGVThickDef)\r\n" +
"    {                                                                                    \r\n" +
"      ThicknessDefType = 1; //Normal to Camberline on Layer Surface\r\n" +
"      ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 21);\r\n" +
"      var n = 0;\r\n" +
"      for(n = 0; n < 21; n++)\r\n" +
"      {\r\n" +
"        SetControlPoint(0, 0, n,\r\n" +
"                        OGVThkHub[n].X * (1.0 - Layer[m]) + OGVThkShr[n].X * Layer[m],\r\n" +
"                        OGVThkHub[n].Y * (1.0 - Layer[m]) + OGVThkShr[n].Y * Layer[m]);\r\n" +
"      }\r\n" +
"    }\r\n" +
"  }\r\n" +
"  agb.Regen(); // update the model\r\n");
            }
            // Closes the else branch of the mainline, so every blade creation step runs only when
            // the add-in check passed.
            sw.WriteLine(
"\r\n" +
"}\r\n");

            // Flushing before closing pushes the buffered script text into the file stream.
            sw.Flush();
            file.Close();
        }

        /// <summary>
        /// Throughflow inputs of the fan: air at the design inlet state, mass flow, speed and the
        /// IGV exit (vortex) angle as inlet swirl; the rotor tip diameter is the reference.
        /// </summary>
        public Dictionary<string, object> TFInputData()
        {
            // Returns the stored input Quantities with no unit conversion, together with fixed
            // choices of negative rotation, a mass-flow specification and an ideal gas; the values
            // reflect the last Update or edit of this cell.
            return new Dictionary<string, object>
            {
                { "RotationalDirection", RotationType.Negative },
                { "RotationalSpeed", _omega },
                { "FlowOption", FlowType.MassFlow },
                { "FluidOption", FluidType.Ideal_Gas },
                { "MassFlow", _massFlow },
                { "InletPt", _stagPressure },
                { "InletTt", _stagTemp },
                { "InletSwirlAngle", _alpha1 },
                { "RefDiameter", _diameter }
            };
        }

        // Used by derived classes to get the tg commandline
        public string tgCCL()
        {
            // Returns an empty string, so callers get no command text from this class.
            return "";
        }

        // Used by derived classes to get the cfx commandline
        public string cfxCCL()
        {
            // Also returns an empty string, like tgCCL.
            return "";
        }
    }
}
