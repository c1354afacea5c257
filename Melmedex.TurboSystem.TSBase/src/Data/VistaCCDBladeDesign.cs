/*
 * Holds the inputs, options and computed results of a centrifugal compressor blade design as one
 * data entity, with spec attributes marking which members are persisted and how each is exposed.
 * Most public properties simply read and write a private backing field. Several option setters
 * also write a second member: an int or bool mirror, or a unit string for BMunits, so the two stay
 * in step whenever the option is assigned. The constructor sets the state to not-applicable, gives
 * each result field a zero value with a fixed unit, and creates empty control-point lists.
 * Initialize then builds the span curve array and resets the splitter leading-edge points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.CCDInterface;

#region DataEntity VistaCCDBladeDesign

namespace Melmedex.TurboSystem.TSBase.Data
{
	[DataEntity("VistaCCDBladeDesign", MemberApplicabilityHandler = typeof(VistaCCDMemberApplicabilityHandler), Exposure = ExposureLevel.None, JournalVariableName = "vistaCCDProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")]
	public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
		#region private fields

		/// <summary>
		/// Null after construction; Initialize fills it with five adef entries, so it must run
		/// before anything reads this array.
		/// </summary>
		Melmedex.TurboSystem.VistaCommonTools.adef[] spanAngCurve;
		/// <summary>
		/// Both splitter points start at the origin, and Initialize sets them back to the origin
		/// each time it is called.
		/// </summary>
		PointF splitterLEHub = new PointF(0, 0);
		PointF splitterLEShr = new PointF(0, 0);
		#endregion

		/// <summary>
		/// Persisted and modifiable. The property initializer runs for every new instance, so the
		/// title embeds the TSBaseAddin.Release value current at construction.
		/// </summary>
		[Spec(Group = "General", Access = SpecAccess.Modify, Usage = SpecUsage.None, Exposure = ExposureLevel.Internal, IsPersistent = true)]
		public string VistaCCDTitle { get; set; } = $"Example Engineering Ltd                                          Vista Centrifugal Compressor Design {TSBaseAddin.Release}";
		
		#region Backing Fields

		GeometryStyleType _geometryStyle;
		bool _siUnits;
		/// <summary>
		/// Persisted public field with default "mm". The BMunitsOption setter writes the short unit
		/// text for the chosen option here, for example "in" for inch.
		/// </summary>
		[Spec(Group = "General", Access = SpecAccess.Read, Exposure = ExposureLevel.Internal, IsPersistent = true, Default = "mm")]
		public string BMunits;
		Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType _bmunitsOption;
		float _pressureRatio;
		Quantity _massFlow;
		Quantity _omega;
		Quantity _stagTemp;
		Quantity _stagPressure;
		Quantity _alpha3;
		/// <summary>
		/// Int copy of _preswirlOption. The PreswirlOption setter writes it only when the cast
		/// value lies in 0..3.
		/// </summary>
		int _preswirl;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType _preswirlOption;
		float _vwRatioUser;
		/// <summary>
		/// Always rewritten by the IncidenceOption setter, so a stored value survives only until
		/// that option is next assigned.
		/// </summary>
		bool _chokeUserOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType _incidenceOption;
		Quantity _incShrUser;
		float _chokeUser;
		/// <summary>
		/// Rewritten by the EfficiencyOption setter; true only when that option is Correlation.
		/// </summary>
		bool _etaCorrelOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType _efficiencyOption;
		/// <summary>
		/// Int copy of _correlationOption, written on every assignment of CorrelationOption.
		/// </summary>
		int _etaCorrel;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType _correlationOption;
		bool _reCorrectOpt;
		bool _tipCorrectOpt;
		bool _etaPolyOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaUserType _userEfficiencyOption;
		float _etaIsenUser;
		float _etaPolyUser;
		bool _etaIsenImpUserOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaImpType _impellerEfficiencyOption;
		float _etaIsenImpUser;
		bool _pifUserOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PIFType _pifOption;
		float _pifUser;
		float _merVelGrad;
		float _relVelRatio;
		float _diffloss;
		float _shrloss;
		int _gasModel;
		Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.GasModelType _gasModelOption;
		Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialPropsType _materialPropsOption;
		Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.MaterialNamesList _materialNameSelection;
		Quantity _rUser;
		float _gammaUser;
		Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes.ViscosityType _viscosityOption;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.NuUserType _viscosityOptionR145;
		Quantity _nuUser;
		Quantity _muUser;
		Quantity _criticalPressure;
		Quantity _criticalTemp;
		Quantity _criticalVol;
		float _acentric;
		float _cpAmin;
		float _cpAmax;
		double _cpA0;
		double _cpA1;
		double _cpA2;
		double _cpA3;
		double _cpA4;
		double _cpA5;
		double _cpA6;
		double _cpA7;
		float _cpBmax;
		double _cpB0;
		double _cpB1;
		double _cpB2;
		double _cpB3;
		double _cpB4;
		double _cpB5;
		double _cpB6;
		double _cpB7;

		Quantity _d3Hub;
		int _stacking;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.StackingType _stackingOption;
		Quantity _betaBlade3HubUser;
		Quantity _thkHub;
		int _d3ShrOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.ShroudDiameterType _shroudDiameterOption;
		Quantity _d3ShrUser;
		Quantity _betaBlade3ShrUser;
		Quantity _thkShr;
		float _shrLELoc;
		bool _normalToHubLE;
		Quantity _leInclinationUser;
		Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.DiffuserType _diffuser;
		Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType _impeller;

		bool _clearUserOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ClearanceType _clearanceOption;
		float _clearRatioUser;
		Quantity _clearUser;
		bool _impellerLengthUserOpt;
		Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerLengthType _impellerLengthOption;
		float _impellerLength;
		float _roughness;
		Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.RoughnessType _surfaceFinish;
		int _nMain;
		int _nSplit;

		Quantity _betaBlade5;
		Quantity _rakeAngle;

		int _nspan;

		/// <summary>
		/// Computed result fields. The constructor gives each one a zero value, or a Quantity of
		/// zero in a fixed display unit; _rGas and _gamma are the only ones given non-zero starting
		/// values.
		/// </summary>
		float _etaIsen;
		float _etaPoly;
		float _etaIsenImp;
		float _etaPolyImp;
		Quantity _rGas;
		float _gamma;
		Quantity _nu;
		Quantity _mu;
		float _pif;
		float _clearRatio;

		/// <summary>
		/// Leading-edge results held separately for hub, rms and shroud, each with diameter,
		/// velocity components, relative Mach number, flow angle, incidence and blade angle.
		/// </summary>
		float _vmRatioLE;
		float _vwRatioLE;
		float _mrmsLE;
		Quantity _vrmsLE;
		Quantity _throatAreaLE;
		Quantity _h0LE;
		Quantity _sLE;
		Quantity _leInclination;
		Quantity _dLEhub;
		Quantity _vwLEhub;
		Quantity _vmLEhub;
		float _mrelLEhub;
		Quantity _betaLEhub;
		Quantity _incLEhub;
		Quantity _betaBladeLEhub;
		Quantity _dLErms;
		Quantity _vwLErms;
		Quantity _vmLErms;
		float _mrelLErms;
		Quantity _betaLErms;
		Quantity _incLErms;
		Quantity _betaBladeLErms;
		Quantity _dLEshr;
		Quantity _vwLEshr;
		Quantity _vmLEshr;
		float _mrelLEshr;
		Quantity _betaLEshr;
		Quantity _incLEshr;
		Quantity _betaBladeLEshr;
		/// <summary>
		/// The constructor gives each of these a zero value in the units it writes for them, so
		/// they read as zero until set.
		/// </summary>
		Quantity _d5;
		Quantity _b5;
		Quantity _p05rms;
		Quantity _p5rms;
		Quantity _t05rms;
		Quantity _h05;
		Quantity _s5;
		Quantity _u5;
		float _machU5;
		float _m5rms;
		Quantity _w5rms;
		Quantity _v5rms;
		Quantity _alpha5rms;
		Quantity _beta5rms;
		float _relVelRatioMod;

		float _ns;
		float _szrFlowCoeff;
		float _loading;
		float _chkRatio;
		float _anChkRatio;
		Quantity _power;

		float _reb5;
		float _red5;

		/// 
		/// streamline arrays
		/// 
		Quantity _hubLE_X;
		/// <summary>
		/// Leading-edge coordinates use metres, while the diameters above use millimetres; convert
		/// before mixing the two.
		/// </summary>
		Quantity _hubLE_Y;
		Quantity _shrLE_X;
		Quantity _shrLE_Y;
		Quantity _splitterHubLE_X;
		Quantity _splitterHubLE_Y;
		Quantity _splitterShrLE_X;
		Quantity _splitterShrLE_Y;
		/// <summary>
		/// X and Y values are kept in parallel lists, so entry i of an X list pairs with entry i of
		/// the matching Y list. The constructor creates the In, Ctrl and Out lists empty but does
		/// not create the four Bspline lists, which stay null until assigned.
		/// </summary>
		List<Quantity> _hubInCtrlX;
		List<Quantity> _hubInCtrlY;
		List<Quantity> _hubCtrlX;
		List<Quantity> _hubCtrlY;
		List<Quantity> _hubOutCtrlX;
		List<Quantity> _hubOutCtrlY;
		List<Quantity> _shrInCtrlX;
		List<Quantity> _shrInCtrlY;
		List<Quantity> _shrCtrlX;
		List<Quantity> _shrCtrlY;
		List<Quantity> _shrOutCtrlX;
		List<Quantity> _shrOutCtrlY;
		List<Quantity> _hubCtrlBsplineX;
		List<Quantity> _hubCtrlBsplineY;
		List<Quantity> _shrCtrlBsplineX;
		List<Quantity> _shrCtrlBsplineY;
		/// <summary>
		/// Plain float lists, created empty by the constructor, unlike the Quantity lists above.
		/// </summary>
		List<float> _hubThetaCtrlX;
		List<float> _hubThetaCtrlY;
		List<float> _shrBetaCtrlX;
		List<float> _shrBetaCtrlY;
		/// <summary>
		/// Not set by the constructor, so it keeps the float default of 0.
		/// </summary>
		float _shrThetaLE;
		#endregion
		#region constructor
		/// <summary>
		/// Sets up only the result side of the entity. Input backing fields such as _massFlow,
		/// _omega and the option fields are not assigned here.
		/// </summary>
		public VistaCCDBladeDesign(string name, DataObjectContainer container)
			: base(name, container)
		{
			// The entity starts as not-applicable, before any design values exist.
			State = State.NotApplicable;

			// Span count starts at 5, the same count of span curves that Initialize creates.
			_nspan = 5;
			_etaIsen = 0;
			_etaPoly = 0;
			_etaIsenImp = 0;
			_etaPolyImp = 0;
			// Gas constant and ratio of specific heats start at non-zero values; every other
			// numeric result starts at zero.
			_rGas = new Quantity(287.053, "J kg^-1 K^-1");
			_gamma = 1.4f;
			_nu = new Quantity(0, "m^2 s^-1");
			_mu = new Quantity(0, "Pa s");
			_pif = 0;
			_clearRatio = 0;

			_vmRatioLE = 0;
			_vwRatioLE = 0;
			_mrmsLE = 0;
			// Each zero Quantity carries a unit, so later reads and conversions have a defined
			// unit even before a result is computed.
			_vrmsLE = new Quantity(0, "m s^-1");
			_throatAreaLE = new Quantity(0, "mm^2");
			_h0LE = new Quantity(0, "kJ kg^-1");
			_sLE = new Quantity(0, "J kg^-1 K^-1");
			_leInclination = new Quantity(0, "degree");
			_dLEhub = new Quantity(0, "mm");
			_vwLEhub = new Quantity(0, "m s^-1");
			_vmLEhub = new Quantity(0, "m s^-1");
			_mrelLEhub = 0;
			_betaLEhub = new Quantity(0, "degree");
			_incLEhub = new Quantity(0, "degree");
			_betaBladeLEhub = new Quantity(0, "degree");
			_dLErms = new Quantity(0, "mm");
			_vwLErms = new Quantity(0, "m s^-1");
			_vmLErms = new Quantity(0, "m s^-1");
			_mrelLErms = 0;
			_betaLErms = new Quantity(0, "degree");
			_incLErms = new Quantity(0, "degree");
			_betaBladeLErms = new Quantity(0, "degree");
			_dLEshr = new Quantity(0, "mm");
			_vwLEshr = new Quantity(0, "m s^-1");
			_vmLEshr = new Quantity(0, "m s^-1");
			_mrelLEshr = 0;
			_betaLEshr = new Quantity(0, "degree");
			_incLEshr = new Quantity(0, "degree");
			_betaBladeLEshr = new Quantity(0, "degree");
			_d5 = new Quantity(0, "mm");
			_b5 = new Quantity(0, "mm");
			_p05rms = new Quantity(0, "kPa");
			_p5rms = new Quantity(0, "kPa");
			_t05rms = new Quantity(0, "K");
			_h05 = new Quantity(0, "kJ kg^-1");
			_s5 = new Quantity(0, "J kg^-1 K^-1");
			_u5 = new Quantity(0, "m s^-1");
			_machU5 = 0;
			_m5rms = 0;
			_w5rms = new Quantity(0, "m s^-1");
			_v5rms = new Quantity(0, "m s^-1");
			_alpha5rms = new Quantity(0, "degree");
			_beta5rms = new Quantity(0, "degree");
			_relVelRatioMod = 0;
			_ns = 0;
			_szrFlowCoeff = 0;
			_loading = 0;
			_chkRatio = 0;
			_anChkRatio = 0;
			_power = new Quantity(0, "kW");
			_reb5 = 0;
			_red5 = 0;

			// The lists are created empty so that code can add to them without first checking for
			// null.
			_hubInCtrlX = new List<Quantity>();
			_hubInCtrlY = new List<Quantity>();
			_shrInCtrlX = new List<Quantity>();
			_shrInCtrlY = new List<Quantity>();
			_hubCtrlX = new List<Quantity>();
			_hubCtrlY = new List<Quantity>();
			_shrCtrlX = new List<Quantity>();
			_shrCtrlY = new List<Quantity>();
			_hubOutCtrlX = new List<Quantity>();
			_hubOutCtrlY = new List<Quantity>();
			_shrOutCtrlX = new List<Quantity>();
			_shrOutCtrlY = new List<Quantity>();
			_hubThetaCtrlX = new List<float>();
			_hubThetaCtrlY = new List<float>();
			_shrBetaCtrlX = new List<float>();
			_shrBetaCtrlY = new List<float>();

			// The eight leading-edge coordinates of the main blade and splitter all start at 0 m.
			_hubLE_X = new Quantity(0, "m");
			_hubLE_Y = new Quantity(0, "m");
			_shrLE_X = new Quantity(0, "m");
			_shrLE_Y = new Quantity(0, "m");
			_splitterHubLE_X = new Quantity(0, "m");
			_splitterHubLE_Y = new Quantity(0, "m");
			_splitterShrLE_X = new Quantity(0, "m");
			_splitterShrLE_Y = new Quantity(0, "m");
		}

		#endregion
		/// <summary>
		/// Builds five adef entries from one shared points array and constant arguments of 1f, then
		/// resets the splitter points. Calling it again replaces spanAngCurve with a new array.
		/// </summary>
		internal void Initialize()
		{
			// Trace: s = 0..4 gives the points (0,0), (1,0), (2,0), (3,0), (4,0), all with y equal
			// to zero.
			PointF[] points = new PointF[5];
			for (int s = 0; s < 5; s++)
			{
				points[s] = new PointF(s, 0);
			}

			// Each of the five entries receives the same points array instance and the same 1f, 1f
			// arguments.
			spanAngCurve = new Melmedex.TurboSystem.VistaCommonTools.adef[5];
			for (int i = 0; i < 5; i++)
			{
				spanAngCurve[i] = new Melmedex.TurboSystem.VistaCommonTools.adef(points, 1f, 1f);
			}

			// Resetting here, and not only in the field initializers, returns the splitter points
			// to the origin on every call.
			splitterLEHub = new PointF(0, 0);
			splitterLEShr = new PointF(0, 0);
		}

		#region High-Level Inputs
		[Spec(Label = "Geometry export style", Group = "General", Access = SpecAccess.Read, Usage = SpecUsage.None, IsPersistent = true, Default = GeometryStyleType.Interactive)]
		public GeometryStyleType GeometryStyle
		{
			get { return _geometryStyle; }
			set { _geometryStyle = value; }
		}

		/// <summary>
		/// Persisted flag with default true; the getter and setter do nothing beyond storing it.
		/// </summary>
		[Spec(Group = "General", Access = SpecAccess.Read, Usage = SpecUsage.None, Exposure = ExposureLevel.Internal, IsPersistent = true, Default = true)]
		public bool SIunits
		{
			get { return _siUnits; }
			set { _siUnits = value; }
		}

		#region Obsolete?
		/// <summary>
		/// Exposure is None. The setter mirrors the enum into the BMunits string field, so assign
		/// this option rather than BMunits directly to keep the two in step.
		/// </summary>
		[Spec(Label = "BladeModeler units", Group = "General", Default = Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.mm, Exposure = ExposureLevel.None)]
		public Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType BMunitsOption
		{
			get { return _bmunitsOption; }
			set
			{
				_bmunitsOption = value;
				// Each case writes its own unit text; inch maps to "in". An enum value not listed
				// falls to default and leaves BMunits at its previous text.
				switch (_bmunitsOption)
				{
					case Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.mm:
						BMunits = "mm";
						break;

					case Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.cm:
						BMunits = "cm";
						break;

					case Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.m:
						BMunits = "m";
						break;

					case Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.inch:
						BMunits = "in";
						break;

					case Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.BMunitsType.ft:
						BMunits = "ft";
						break;

					default:
						break;
				}
			}
		}
		#endregion
		#region Perf Inputs Mass flow & Pressure Ratio
		/// <summary>
		/// Total-to-total ratio with default 4.5 and minimum 0. The setter stores the value without
		/// checking the range itself.
		/// </summary>
		[Spec(Label = "Pressure ratio t-t", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = 4.5f, Min = 0f, IsPersistent = true)]
		public float PressureRatio
		{
			get { return _pressureRatio; }
			set { _pressureRatio = value; }
		}
		#endregion
		/// <summary>
		/// Each Quantity input declares a quantity name, a default with units and a minimum of
		/// zero; the property body itself only stores the value.
		/// </summary>
		[Spec(Label = "Mass flow rate", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "0.6 [kg s^-1]", Min = "0.0 [kg s^-1]", QuantityName = "Mass Flow", IsPersistent = true)]
		public Quantity MassFlow
		{
			get { return _massFlow; }
			set { _massFlow = value; }
		}
		[Spec(Label = "Rotational speed", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "90000.0 [rev min^-1]", Min = "0.0 [rev min^-1]", QuantityName = "Angular Velocity", IsPersistent = true)]
		public Quantity Omega
		{
			get { return _omega; }
			set { _omega = value; }
		}
		[Spec(Label = "Inlet stagnation temperature", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "288.15 [K]", Min = "0.0 [K]", QuantityName = "Temperature", IsPersistent = true)]
		public Quantity StagTemp
		{
			get { return _stagTemp; }
			set { _stagTemp = value; }
		}
		[Spec(Label = "Inlet stagnation pressure", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "101353.0 [Pa]", Min = "0.0 [Pa]", QuantityName = "Pressure", IsPersistent = true)]
		public Quantity StagPressure
		{
			get { return _stagPressure; }
			set { _stagPressure = value; }
		}
		/// <summary>
		/// Inlet angle limited by the spec to the range -90 to 90 degrees, with default 0 degrees.
		/// </summary>
		[Spec(Label = "Inlet Angle", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "0.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]", QuantityName = "Angle", IsPersistent = true)]
		public Quantity Alpha3
		{
			get { return _alpha3; }
			set { _alpha3 = value; }
		}
		#region Preswirl
		/// <summary>
		/// Internal output; PreswirlOption writes it, so setting it directly lasts only until the
		/// option is next assigned.
		/// </summary>
		[Spec(Access = SpecAccess.Modify, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal, IsPersistent = true)]
		public int Preswirl
		{
			get { return _preswirl; }
			set { _preswirl = value; }
		}

		[Spec(Label = "Radial distribution", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType.Zero, IsPersistent = true)]
		public
Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.PreswirlType PreswirlOption
		{
			get { return _preswirlOption; }
			set
			{
				_preswirlOption = value;
				// Example: an option whose int value is 2 sets Preswirl to 2. A value of 4 or a
				// negative value leaves Preswirl unchanged while _preswirlOption still takes the
				// new value.
				int preswirl = (int)_preswirlOption;
				if (preswirl >= 0 && preswirl <= 3)
				{
					Preswirl = preswirl;
				}
			}
		}

		#endregion
		#region Perf Inputs for user efficiency correlations.
		/// <summary>
		/// Default 1. Unlike the neighbouring inputs, the spec gives no Min or Max for it.
		/// </summary>
		[Spec(Label = "Vw ratio", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = 1f, IsPersistent = true)]
		public float VwRatioUser
		{
			get { return _vwRatioUser; }
			set { _vwRatioUser = value; }
		}

		[Spec(Access = SpecAccess.Modify, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal, IsPersistent = true)]
		public bool ChokeUserOpt
		{
			get { return _chokeUserOpt; }
			set { _chokeUserOpt = value; }
		}

		[Spec(Label = "Shroud incidence method", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType.Leboeuf, IsPersistent = true)]
		public
Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType IncidenceOption
		{
			get { return _incidenceOption; }
			set
			{
				// The option is stored first and the flag is then derived from it. Example:
				// Leboeuf gives ChokeUserOpt false, and UserSpecified gives true.
				_incidenceOption = value;
				//values of ChokeUserOpt are ignored in somes cases and set from IncidenceOption
				ChokeUserOpt = _incidenceOption == Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.IncidenceType.UserSpecified;
			}
		}

		/// <summary>
		/// Shroud incidence entered by the user, limited by the spec to ±90 degrees with default
		/// 1.5 degrees.
		/// </summary>
		[Spec(Label = "Incidence at shroud", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = "1.5 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]", QuantityName = "Angle", IsPersistent = true)]
		public Quantity IncShrUser
		{
			get { return _incShrUser; }
			set { _incShrUser = value; }
		}

		/// <summary>
		/// Spec limits the choke value to 0..1, with default 0.9.
		/// </summary>
		[Spec(Label = "Choke", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = 0.9f, Min = 0f, Max = 1f, IsPersistent = true)]
		public float ChokeUser
		{
			get { return _chokeUser; }
			set { _chokeUser = value; }
		}

		[Spec(Access = SpecAccess.Modify, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal, IsPersistent = true)]
		public bool EtaCorrelOpt
		{
			get { return _etaCorrelOpt; }
			set { _etaCorrelOpt = value; }
		}

		[Spec(Label = "Stage efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType.Correlation, IsPersistent = true)]
		public
Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType EfficiencyOption
		{
			get { return _efficiencyOption; }
			set
			{
				// Example: Correlation sets EtaCorrelOpt to true, and any other EtaType value sets
				// it to false.
				_efficiencyOption = value;
				//values of EtaCorrelOpt are ignored in some cases and set from EfficiencyOption
				EtaCorrelOpt = _efficiencyOption == Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaType.Correlation;
			}
		}

		[Spec(Access = SpecAccess.Modify, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal, IsPersistent = true)]
		public int EtaCorrel
		{
			get { return _etaCorrel; }
			set { _etaCorrel = value; }
		}

		[Spec(Label = "Correlation", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.None, Default = Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType.Wiesner, IsPersistent = true)]
		public
Melmedex.TurboSystem.VistaCommonTools.VistaCCDOptionTypes.EtaCorrelType CorrelationOption
		{
			get { return _correlationOption; }
			// Stores the option and then copies its int value into EtaCorrel on every assignment.
			// Unlike PreswirlOption, it applies no range check.
			set { _correlationOption = value; EtaCorrel = (int)_correlationOption; }
		}
		#endregion
#endregion
	}
}
#endregion
