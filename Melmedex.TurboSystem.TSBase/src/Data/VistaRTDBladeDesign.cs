/*
 * Holds one blade design's settings and computed values as attribute-described data members. Most
 * of them are plain get/set properties over private fields. Several enum option properties turn
 * the chosen option into companion values inside their setters. The units option writes the
 * BMunits text, the efficiency and gas options switch boolean flags, and the correlation option
 * stores its integer value. The inlet settings are coupled: a zero inlet beta forces absolute
 * inlet angles, a relative inlet clears zero beta, and the Both inlet type becomes absolute with a
 * warning. Setting an option keeps its companion flags in step, but assigning a flag directly
 * leaves the option unchanged.
 */
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.RTDCore;
using Melmedex.TurboSystem.RTDGUI;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using static Melmedex.TurboSystem.VistaCommonTools.VistaRTDOptionTypes;
using System.Collections.Generic;

namespace Melmedex.TurboSystem.TSBase.Data
{
	[DataEntity("VistaRTDBladeDesign", MemberApplicabilityHandler = typeof(VistaRTDMemberApplicabilityHandler), Exposure = ExposureLevel.None, JournalVariableName = "vistaRTDProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD")]
	public partial class VistaRTDBladeDesign : VistaToolsDataObject, IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
		private bool _siUnits;

		private string _vistaRTDTitle;

		/// <summary>
		/// Units for geometry data
		/// </summary>
		[Spec(Group = "General", Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public string BMunits;

		/// <summary>
		/// Backing value for BMunitsOption. The public BMunits string is derived from it by that
		/// property's setter and is not kept in step any other way.
		/// </summary>
		private BMunitsType _bmunitsOption;

		private Quantity _stagTemp;

		private Quantity _stagPressure;

		private Quantity _massFlow;

		private float _expRatio;

		private Quantity _omega;

		private float _speedRatio;

		private bool _etaUserOpt;

		/// <summary>
		/// _etaOption and _etaUserOpt are a pair. The EtaOption setter keeps _etaUserOpt true for
		/// UserValue and false for Correlation.
		/// </summary>
		private EtaType _etaOption;

		/// <summary>
		/// Integer copy of _correlationOption. The CorrelationOption setter writes it, so the two
		/// agree after every assignment through that setter.
		/// </summary>
		private int _etaCorrel;

		private EtaCorrelType _correlationOption;

		private float _etaUser;

		private float _etaNozzle;

		private bool _airOpt;

		private bool _afrOpt;

		private float _afr;

		private bool _fixedOpt;

		private Quantity _cpUser;

		private Quantity _rUser;

		/// <summary>
		/// Chooses which one of _airOpt, _afrOpt and _fixedOpt is true; see the GasProps setter.
		/// </summary>
		private GasPropType _gasProps;

		/// <summary>
		/// _zeroBetaInlet, _relativeInlet and _inletOption affect one another through their
		/// setters. Changing any one of them through its property can change the others.
		/// </summary>
		private bool _zeroBetaInlet;

		private bool _relativeInlet;

		/// <summary>
		/// Backs InletAngle. It is the only inlet angle whose Spec sets IsPersistent to false,
		/// while _alpha2User and _beta2User are persistent.
		/// </summary>
		private Quantity _inletAngle;

		private Quantity _alpha2User;

		private Quantity _beta2User;

		private InletAngleType _inletOption;

		private bool _relativeExit;

		private Quantity _exitAngle;

		private Quantity _alpha3User;

		private Quantity _beta3User;

		private ExitAngleType _exitOption;

		private Quantity _impellerThickness;

		private int _impellerNumber;

		private float _shroudRatio;

		private float _hubRatio;

		private bool _clearUserOpt;

		private ClearanceType _clearanceOption;

		private float _clearRatioUser;

		private Quantity _clearUser;

		private bool _impellerLengthUserOpt;

		private ImpellerLengthType _impellerLengthOption;

		private float _impellerLengthUser;

		private float _roughness;

		private RoughnessType _surfaceFinish;

		private int _spanwiseDistribution;

		private SpanwiseDistributionType _spanwiseDistributionOption;

		private int _nspan;

		/// <summary>
		/// Quantity fields carry a value together with its unit. Float fields such as _gammaMean
		/// and _reaction hold bare numbers with no unit attached.
		/// </summary>
		private Quantity _cpMean;

		private float _gammaMean;

		private float _relVelRatShroud;

		private float _velRatio1;

		private float _expRatioTs;

		private float _ovrChkRatio;

		private float _mrootToverP;

		private Quantity _power;

		private float _reaction;

		private float _velRatio2;

		private float _loading;

		private float _ns;

		private Quantity _t2;

		private Quantity _t02;

		private Quantity _p2;

		private Quantity _p02;

		private Quantity _t3;

		private Quantity _t03;

		private Quantity _p3;

		private Quantity _p03;

		private float _etaStageTT;

		private float _etaStageTS;

		private float _etaImpTT;

		private float _etaImpTS;

		private float _fricLoss;

		private float _loadLoss;

		private float _clearLoss;

		private float _incLoss;

		private float _exitLoss;

		private float _totalLoss;

		private float _mach2;

		private float _machRel2;

		private Quantity _u2;

		private Quantity _v2;

		private Quantity _w2;

		private Quantity _vw2;

		private Quantity _vr2;

		private Quantity _alpha2;

		private Quantity _beta2;

		private float _mach3rms;

		private float _machRel3shroud;

		private Quantity _u3shroud;

		private Quantity _v3rms;

		private Quantity _w3shroud;

		private Quantity _vw3rms;

		private Quantity _vax3rms;

		private Quantity _alpha3;

		private Quantity _beta3shroud;

		private Quantity _d2;

		private Quantity _tipWidth;

		private Quantity _d3hub;

		private Quantity _d3shroud;

		private float _diameterRatio;

		private float _impellerLength;

		private float _clearRatio;

		private Quantity _beta3;

		private Quantity _beta3hub;

		private float _nozChkRatio;

		private Quantity _nozExitDiameter;

		private Quantity _nozVlessRatio;

		private Quantity _nozThtArea;

		/// <summary>
		/// Coordinates are kept as paired X and Y lists of Quantity values, one pair per name
		/// prefix, for example _hubX with _hubY and _shrCtrlX with _shrCtrlY.
		/// </summary>
		private List<Quantity> _hubX;

		private List<Quantity> _hubY;

		private List<Quantity> _shrX;

		private List<Quantity> _shrY;

		private List<Quantity> _hubInCtrlX;

		private List<Quantity> _hubInCtrlY;

		private List<Quantity> _hubCtrlX;

		private List<Quantity> _hubCtrlY;

		private List<Quantity> _hubOutCtrlX;

		private List<Quantity> _hubOutCtrlY;

		private List<Quantity> _shrInCtrlX;

		private List<Quantity> _shrInCtrlY;

		private List<Quantity> _shrCtrlX;

		private List<Quantity> _shrCtrlY;

		private List<Quantity> _shrOutCtrlX;

		private List<Quantity> _shrOutCtrlY;

		/// <summary>
		/// Unlike the coordinate lists above, these angle lists hold bare floats with no unit.
		/// </summary>
		private List<float> _hubBeta;

		private List<float> _hubTheta;

		private List<float> _shrBeta;

		private List<float> _shrTheta;

		private Quantity _hubImpThk;

		private Quantity _shrImpThk;

		/// <summary>
		/// Switch to toggle field unit type between SI and BG
		/// </summary>
		[Spec(Access = SpecAccess.None, Usage = SpecUsage.None, Exposure = ExposureLevel.Regular, IsPersistent = true, Default = true)]
		public bool SIunits
		{
			get
			{
				return _siUnits;
			}
			set
			{
				// The Spec attribute defaults this to true, so a new design starts in SI unless
				// the value is changed.
				_siUnits = value;
			}
		}

		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public string VistaRTDTitle
		{
			get
			{
				return _vistaRTDTitle;
			}
			set
			{
				// Stored exactly as given, with no trimming or null check.
				_vistaRTDTitle = value;
			}
		}

		/// <summary>
		/// BMunits
		/// </summary>
		[Spec(Label = "BladeModeler units", Group = "General", Default = BMunitsType.millimeter)]
		public BMunitsType BMunitsOption
		{
			get
			{
				return _bmunitsOption;
			}
			set
			{
				// The option is stored before the switch, so the getter returns the new value even
				// if no case below matches.
				_bmunitsOption = value;
				// Maps each of the five listed units to its short symbol; for example,
				// BMunitsType.foot writes "ft" and BMunitsType.millimeter writes "mm". Any other
				// enum value leaves BMunits holding its previous text.
				switch (_bmunitsOption)
				{
				case BMunitsType.meter:
					BMunits = "m";
					break;
				case BMunitsType.centimeter:
					BMunits = "cm";
					break;
				case BMunitsType.millimeter:
					BMunits = "mm";
					break;
				case BMunitsType.foot:
					BMunits = "ft";
					break;
				case BMunitsType.inch:
					BMunits = "in";
					break;
				}
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet stagnation temperature", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Temperature", Default = "1050.0 [K]", Min = "0.0 [K]")]
		public Quantity StagTemp
		{
			get
			{
				return _stagTemp;
			}
			set
			{
				_stagTemp = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet stagnation pressure", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Pressure", Default = "240.0 [kPa]", Min = "0.0 [kPa]")]
		public Quantity StagPressure
		{
			get
			{
				return _stagPressure;
			}
			set
			{
				_stagPressure = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Mass flow rate", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.058 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MassFlow
		{
			get
			{
				return _massFlow;
			}
			set
			{
				_massFlow = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Expansion ratio t-t", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 2.2f, Min = 0f)]
		public float ExpRatio
		{
			get
			{
				return _expRatio;
			}
			set
			{
				// The Spec gives a minimum of 0 and a default of 2.2, but the setter itself stores
				// any float.
				_expRatio = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Rotational speed", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angular Velocity", Default = "190000.0 [rev min^-1]", Min = "0.0 [rev min^-1]")]
		public Quantity Omega
		{
			get
			{
				return _omega;
			}
			set
			{
				_omega = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Blade speed ratio (U/C t-t)", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 0.6f, Min = 0f)]
		public float SpeedRatio
		{
			get
			{
				return _speedRatio;
			}
			set
			{
				// Same as ExpRatio: the 0.6 default and the minimum of 0 come from the Spec
				// attribute, and the setter does not check them.
				_speedRatio = value;
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool EtaUserOpt
		{
			get
			{
				return _etaUserOpt;
			}
			set
			{
				// This flag is normally driven by the EtaOption setter. Setting it directly does
				// not change EtaOption, so the two can disagree.
				_etaUserOpt = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Stage efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = EtaType.Correlation)]
		public EtaType EtaOption
		{
			get
			{
				return _etaOption;
			}
			set
			{
				_etaOption = value;
				// Only UserValue and Correlation are handled. Any other EtaType value leaves
				// EtaUserOpt as it was.
				switch (_etaOption)
				{
				case EtaType.UserValue:
					EtaUserOpt = true;
					break;
				case EtaType.Correlation:
					EtaUserOpt = false;
					break;
				}
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public int EtaCorrel
		{
			get
			{
				return _etaCorrel;
			}
			set
			{
				_etaCorrel = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Correlation", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = EtaCorrelType.Johnson)]
		public EtaCorrelType CorrelationOption
		{
			get
			{
				return _correlationOption;
			}
			set
			{
				_correlationOption = value;
				// Stores the enum's underlying integer. For example, a member whose underlying
				// value is 2 makes EtaCorrel equal to 2.
				EtaCorrel = (int)_correlationOption;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Stage efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 0.78f, Min = 0f, Max = 1f)]
		public float EtaUser
		{
			get
			{
				return _etaUser;
			}
			set
			{
				// The 0 to 1 range is declared only in the Spec attribute, and this setter stores
				// the value unchanged. EtaNozzle below follows the same pattern.
				_etaUser = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Nozzle efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 0.9f, Min = 0f, Max = 1f)]
		public float EtaNozzle
		{
			get
			{
				return _etaNozzle;
			}
			set
			{
				_etaNozzle = value;
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool AirOpt
		{
			get
			{
				return _airOpt;
			}
			set
			{
				// One of the three gas flags that the GasProps setter writes together. Setting it
				// alone does not clear AFROpt or FixedOpt.
				_airOpt = value;
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool AFROpt
		{
			get
			{
				return _afrOpt;
			}
			set
			{
				_afrOpt = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Air/Fuel Ratio", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 50f, Min = 0f)]
		public float AFR
		{
			get
			{
				return _afr;
			}
			set
			{
				// The 50 default and the minimum of 0 are declared in the Spec; the setter stores
				// the value as given.
				_afr = value;
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool FixedOpt
		{
			get
			{
				return _fixedOpt;
			}
			set
			{
				_fixedOpt = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Specific Heat", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Specific Heat Capacity", Default = "1300.0 [J kg^-1 K^-1]", Min = "0.0 [J kg^-1 K^-1]")]
		public Quantity CpUser
		{
			get
			{
				return _cpUser;
			}
			set
			{
				// CpUser and RUser share the Specific Heat Capacity quantity name, so both carry J
				// kg^-1 K^-1 style units.
				_cpUser = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Gas Constant", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Specific Heat Capacity", Default = "287.1 [J kg^-1 K^-1]", Min = "0.0 [J kg^-1 K^-1]")]
		public Quantity RUser
		{
			get
			{
				return _rUser;
			}
			set
			{
				_rUser = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Gas properties", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = GasPropType.UserValue)]
		public GasPropType GasProps
		{
			get
			{
				return _gasProps;
			}
			set
			{
				_gasProps = value;
				// Each handled case sets exactly one of the three flags to true and the other two
				// to false. For example, CombustionProducts gives AirOpt false, AFROpt true and
				// FixedOpt false. An unhandled value leaves all three flags unchanged.
				switch (_gasProps)
				{
				case GasPropType.CommonGas:
					AirOpt = true;
					AFROpt = false;
					FixedOpt = false;
					break;
				case GasPropType.CombustionProducts:
					AirOpt = false;
					AFROpt = true;
					FixedOpt = false;
					break;
				case GasPropType.UserValue:
					AirOpt = false;
					AFROpt = false;
					FixedOpt = true;
					break;
				}
			}
		}

		[Spec(Label = "Inlet beta = 0 ?", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = false)]
		public bool ZeroBetaInlet
		{
			get
			{
				return _zeroBetaInlet;
			}
			set
			{
				// The new value is stored first, so the check below sees it.
				_zeroBetaInlet = value;
				// Only turning zero beta on while the inlet type is relative has an effect. For
				// example, with InletOption set to RelativeFlow, setting true switches InletOption
				// to AbsoluteFlow. That setter then sets RelativeInlet to false and a warning is
				// shown. Setting false never changes the inlet type.
				if (_zeroBetaInlet && InletOption == InletAngleType.RelativeFlow)
				{
					InletOption = InletAngleType.AbsoluteFlow;
					ErrorMessage.showMessage(MessageType.Warning, "Vista RTD", Melmedex.Core.Locale.Message.Format("Inlet angle type set to absolute"), null);
				}
			}
		}

		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool RelativeInlet
		{
			get
			{
				return _relativeInlet;
			}
			set
			{
				// Stored before the check so that the ZeroBetaInlet setter, called below, reads a
				// consistent state.
				_relativeInlet = value;
				// A relative inlet cannot coexist with zero beta, so true clears ZeroBetaInlet.
				// Because that call passes false, the ZeroBetaInlet setter does nothing further,
				// which stops the chain. Setting false leaves ZeroBetaInlet alone.
				if (_relativeInlet)
				{
					ZeroBetaInlet = false;
				}
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet Angle", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = false, QuantityName = "Angle", Default = "-40.675 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity InletAngle
		{
			get
			{
				return _inletAngle;
			}
			set
			{
				// The Spec bounds of -90 to 90 degrees are not checked here; any Quantity is
				// stored.
				_inletAngle = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet flow angle (absolute)", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angle", Default = "70.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity Alpha2User
		{
			get
			{
				return _alpha2User;
			}
			set
			{
				_alpha2User = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet flow angle (relative)", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angle", Default = "5.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity Beta2User
		{
			get
			{
				return _beta2User;
			}
			set
			{
				_beta2User = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Inlet Angle Type", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = InletAngleType.AbsoluteFlow)]
		public InletAngleType InletOption
		{
			get
			{
				return _inletOption;
			}
			set
			{
				// Both is never stored. It is replaced by AbsoluteFlow and the user is warned to
				// check the inlet angle.
				if (value == InletAngleType.Both)
				{
					_inletOption = InletAngleType.AbsoluteFlow;
					ErrorMessage.showMessage(MessageType.Warning, "Vista RTD", Melmedex.Core.Locale.Message.Format("The inlet angle type has been switched to absolute.\n Please check that this is suitable and adjust the inlet angle accordingly."), null);
					// After the replacement, the inherited State is set to UpToDate. The coerced
					// value then continues into the switch below like any other value.
					base.State = Melmedex.ProjectSchematic.State.UpToDate;
				}
				else
				{
					_inletOption = value;
				}
				// Derives RelativeInlet from the stored option. For example, RelativeFlow gives
				// RelativeInlet true, which in turn sets ZeroBetaInlet to false. AbsoluteFlow
				// gives false.
				switch (_inletOption)
				{
				case InletAngleType.AbsoluteFlow:
					RelativeInlet = false;
					break;
				case InletAngleType.RelativeFlow:
					RelativeInlet = true;
					break;
				// Covers any value other than the two flow types, so RelativeInlet is always
				// written. After Both is coerced it cannot reach this case.
				default:
					RelativeInlet = false;
					break;
				}
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool RelativeExit
		{
			get
			{
				return _relativeExit;
			}
			set
			{
				// Normally written by the ExitOption setter. A direct assignment does not update
				// ExitOption.
				_relativeExit = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Exit Angle", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angle", Default = "0.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity ExitAngle
		{
			get
			{
				return _exitAngle;
			}
			set
			{
				_exitAngle = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Exit flow angle (absolute)", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angle", Default = "-2.8 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity Alpha3User
		{
			get
			{
				return _alpha3User;
			}
			set
			{
				_alpha3User = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Exit flow angle (relative)", Group = "Aerodynamic inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Angle", Default = "-50.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
		public Quantity Beta3User
		{
			get
			{
				return _beta3User;
			}
			set
			{
				_beta3User = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Exit Angle Type", Group = "Aerodynamic inputs", Default = ExitAngleType.AbsoluteFlow)]
		public ExitAngleType ExitOption
		{
			get
			{
				return _exitOption;
			}
			set
			{
				_exitOption = value;
				// Unlike InletOption, there is no default case here. An ExitAngleType value other
				// than AbsoluteFlow or RelativeFlow leaves RelativeExit unchanged.
				switch (_exitOption)
				{
				case ExitAngleType.AbsoluteFlow:
					RelativeExit = false;
					break;
				case ExitAngleType.RelativeFlow:
					RelativeExit = true;
					break;
				}
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Impeller Thickness", Group = "Geometry inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, QuantityName = "Length", Default = "1.0 [mm]", Min = "0.0 [mm]")]
		public Quantity ImpellerThickness
		{
			get
			{
				return _impellerThickness;
			}
			set
			{
				// The 1.0 mm default and 0 mm minimum come from the Spec attribute and are not
				// checked by the setter.
				_impellerThickness = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Number of Impeller Vanes", Group = "Geometry inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 13, Min = 2)]
		public int ImpellerNumber
		{
			get
			{
				return _impellerNumber;
			}
			set
			{
				// The Spec declares a minimum of 2 vanes with a default of 13, but this setter
				// accepts any int, including zero or negative values.
				_impellerNumber = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Shroud exit/inlet Radius Ratio", Group = "Geometry inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 0.8f, Min = 0f)]
		public float ShroudRatio
		{
			get
			{
				return _shroudRatio;
			}
			set
			{
				// Radius ratio between exit and inlet, stored without the 0 minimum from the Spec
				// being checked. HubRatio below behaves the same way with a 0.22 default.
				_shroudRatio = value;
			}
		}

		/// <inheritdoc />
		[Spec(Label = "Hub exit/inlet Radius Ratio", Group = "Geometry inputs", Access = SpecAccess.None, Usage = SpecUsage.None, IsPersistent = true, Default = 0.22f, Min = 0f)]
		public float HubRatio
		{
			get
			{
				return _hubRatio;
			}
			set
			{
				_hubRatio = value;
			}
		}

		/// <inheritdoc />
		[Spec(Access = SpecAccess.Public, Usage = SpecUsage.Operation, Exposure = ExposureLevel.Regular, IsPersistent = true)]
		public bool ClearUserOpt
		{
			get
			{
				return _clearUserOpt;
			}
			set
			{
				// Stored directly. No setter among those shown here drives this flag from an
				// option, unlike EtaUserOpt, RelativeInlet and RelativeExit.
				_clearUserOpt = value;
			}
		}
	}
}
