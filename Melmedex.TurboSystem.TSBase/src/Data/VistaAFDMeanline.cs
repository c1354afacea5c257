/*
 * Holds the inputs and results of an axial fan meanline design, runs the calculation, and imports
 * inputs from a text file. Update runs in three steps. First it copies the input properties into
 * local values in fixed units while holding a container write lock. Then it builds aerodynamics,
 * geometry and control objects and calls Fan.Meanline with no lock held. Last it writes the
 * results back as project properties and hands the same inputs to a sibling provider object as
 * TransferData. ImportBGDFile reads a marked block of lines, checks each value and writes it to
 * the matching input property. Edit opens a modal form bound to this object, and SetEditorTitle
 * rebuilds the title string the form shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Events;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.AFDGUI;
using Math = System.Math;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// The attribute gives the data model the entity name, a member applicability handler type,
    /// public exposure, the variable name used in journals and the container type. Nothing in this
    /// class reads it.
    /// </summary>
    [DataEntity("VistaAFDMeanline",
        MemberApplicabilityHandler = typeof(VistaAFDMeanlineMemberApplicabilityHandler),
        Exposure = ExposureLevel.Public,
        JournalVariableName = "vistaAFDMeanlineProperties",
        ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline")]
    public class VistaAFDMeanline : VistaToolsDataObject, IVistaAFDMeanline, IVistaToolsBGDImport
    {
        #region Fields
        /// <summary>
        /// Unit-system flags. ImportBGDFile sets ImperialUnits to the opposite of SIunits. Both
        /// Update and the import choose units from SIunits alone.
        /// </summary>
        bool _siUnits;
        bool _imperialUnits;
        /// <summary>
        /// Backing store for the title. The constructor and SetEditorTitle write it directly, so
        /// they bypass the read-only spec on the property.
        /// </summary>
        string _vistaAFDTitle;
        /// <summary>
        /// Vane row switches. Update passes both to the geometry object, and it writes the four OGV
        /// result properties only when _ogv is true.
        /// </summary>
        bool _igv;
        bool _ogv;
        /// <summary>
        /// Input quantities carry their own units. Update reads each one through GetConvertedValue
        /// into the fixed unit the solver takes, so any compatible unit can be entered.
        /// </summary>
        Quantity _omega;
        Quantity _massFlow;
        Quantity _stagPressure;
        Quantity _stagTemp;
        Quantity _headRise;
        /// <summary>
        /// Plain float inputs have no unit and are passed to the solver unchanged.
        /// </summary>
        float _etaInput;
        Quantity _alpha1;
        Quantity _alpha3;
        float _mixLoss;
        float _hubVelFactor;
        float _hubLoadParam;
        Quantity _diameter;
        float _htrIn;
        float _htrOut;
        float _ratioIGV;
        /// <summary>
        /// Vane counts are whole numbers. The import accepts only 3 to 100, matching the spec range
        /// on the properties.
        /// </summary>
        int _vanesIGV;
        float _trimIGV;
        float _ratioRotor;
        int _vanesRotor;
        float _trimRotor;
        float _ratioOGV;
        int _vanesOGV;
        float _trimOGV;
        /// <summary>
        /// Results. They are set through Project.SetProperty near the end of Update, and until then
        /// they hold the constructor's starting values.
        /// </summary>
        Quantity _power;
        Quantity _torque;
        Quantity _pdyn;
        Quantity _pdynPipe;
        /// <summary>
        /// Efficiency results are plain ratios copied from fan.Aero without any unit handling.
        /// </summary>
        float _eta;
        float _etaTT;
        float _etaTS;
        float _etaTSPipe;
        float _phiMean;
        float _loadMean;
        float _maxLoadMean;
        float _deHallerRotMean;
        Quantity _alphaRotMean;
        float _phiHub;
        float _loadHub;
        float _maxLoadHub;
        float _deHallerRotHub;
        Quantity _alphaRotHub;
        float _deHallerOGVMean;
        Quantity _alphaOGVMean;
        float _deHallerOGVHub;
        Quantity _alphaOGVHub;
        /// <summary>
        /// Hub and shroud outline coordinates in metres, stored as separate X and Y lists. After an
        /// Update each list holds 12 points, taken in the same index order as fan.Geom.Hub and
        /// fan.Geom.Shr.
        /// </summary>
        List<Quantity> _hubX;
        List<Quantity> _hubY;
        List<Quantity> _shrX;
        List<Quantity> _shrY;
        #endregion

        #region Properties
        // General
        [Spec(Group = "General",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = true)]
        public bool SIunits { get { return _siUnits; } set { _siUnits = value; } }

        /// <summary>
        /// After an import this is always the opposite of SIunits. Update never reads it.
        /// </summary>
        [Spec(Group = "General",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = false)]
        public bool ImperialUnits { get { return _imperialUnits; } set { _imperialUnits = value; } }

        /// <summary>
        /// Read-only for the user, but the constructor and SetEditorTitle replace it through the
        /// field.
        /// </summary>
        [Spec(Group = "General",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true)]
        public string VistaAFDTitle { get { return _vistaAFDTitle; } set { _vistaAFDTitle = value; } }

        // Machine configuration
        [Spec(Group = "Machine configuration",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = true)]
        public bool IGV { get { return _igv; } set { _igv = value; } }

        /// <summary>
        /// When false, Update skips the four OGV result properties, so they keep whatever values
        /// they held before that run.
        /// </summary>
        [Spec(Group = "Machine configuration",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = true)]
        public bool OGV { get { return _ogv; } set { _ogv = value; } }

        // Aerodynamic inputs
        [Spec(Label = "Rotational speed",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Angular Velocity",
        Default = "2880.0 [rev min^-1]",
        Min = "0.0 [rev min^-1]")]
        public Quantity Omega { get { return _omega; } set { _omega = value; } }

        /// <summary>
        /// Update converts this to kg s^-1 for the solver. An import in non-SI mode stores the file
        /// value labelled lb s^-1.
        /// </summary>
        [Spec(Label = "Mass flow rate",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Mass Flow",
        Default = "6.0 [kg s^-1]",
        Min = "0.0 [kg s^-1]")]
        public Quantity MassFlow {  get { return _massFlow; } set { _massFlow = value; } }

        /// <summary>
        /// Converted to Pa for the solver. The import rejects values at or below zero.
        /// </summary>
        [Spec(Label = "Inlet stagnation pressure",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Pressure",
        Default = "100.0 [kPa]",
        Min = "0.0 [kPa]")]
        public Quantity StagPressure { get { return _stagPressure; } set { _stagPressure = value; } }

        /// <summary>
        /// Converted to K for the solver. The import checks only that this line parses as a number
        /// and applies no range.
        /// </summary>
        [Spec(Label = "Inlet stagnation temperature",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true, QuantityName = "Temperature",
        Default = "288.0 [K]",
        Min = "0.0 [K]")]
        public Quantity StagTemp { get { return _stagTemp; } set { _stagTemp = value; } }

        /// <summary>
        /// Sent to the solver as Ps in Pa. The default of 1000 Pa stays 1000.0 after conversion.
        /// The import requires a value above zero.
        /// </summary>
        [Spec(Label = "Total head rise",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Pressure",
        Default = "1000.0 [Pa]",
        Min = "0.0 [Pa]")]
        public Quantity HeadRise {  get { return _headRise; } set { _headRise = value; } }

        /// <summary>
        /// A fraction. The spec allows 0 to 1, but the import requires a value above 0 and at most
        /// 1, so a file value of 0 is refused.
        /// </summary>
        [Spec(Label = "Efficiency estimate",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 0.85f,
        Min = 0.0f,
        Max = 1.0f)]
        public float EtaInput {  get { return _etaInput; } set { _etaInput = value; } }

        /// <summary>
        /// Converted to degrees for the solver. The import rejects values outside -90 to 90.
        /// </summary>
        [Spec(Label = "IGV Exit Angle",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Angle",
        Default = "0.0 [degree]",
        Min = "-90.0 [degree]",
        Max = "90.0 [degree]")]
        public Quantity Alpha1 { get { return _alpha1; } set { _alpha1 = value; } }

        /// <summary>
        /// This is the input angle. It is distinct from fan.Aero.Alpha3, the solver result that
        /// Update writes into AlphaOGVMean and AlphaOGVHub.
        /// </summary>
        [Spec(Label = "OGV Exit Angle",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Angle",
        Default = "0.0 [degree]",
        Min = "-90.0 [degree]",
        Max = "90.0 [degree]")]
        public Quantity Alpha3 { get { return _alpha3; } set { _alpha3 = value; } }

        /// <summary>
        /// Fraction from 0 to 1, passed to the aerodynamics object as MixLoss. The import checks
        /// the same bounds.
        /// </summary>
        [Spec(Label = "Downstream mixing losses",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 0.25f,
        Min = 0.0f,
        Max = 1.0f)]
        public float MixLoss {  get { return _mixLoss; } set { _mixLoss = value; } }

        /// <summary>
        /// Fraction from 0 to 1, passed to the aerodynamics object as HubVelFactor. The import
        /// checks the same bounds.
        /// </summary>
        [Spec(Label = "Hub velocity deficit factor",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 1.0f,
        Min = 0.0f,
        Max = 1.0f)]
        public float HubVelFactor {  get { return _hubVelFactor; } set { _hubVelFactor = value; } }

        /// <summary>
        /// Fraction from 0 to 1, passed to the aerodynamics object as HubLoadParam. The import
        /// checks the same bounds.
        /// </summary>
        [Spec(Label = "Hub loading parameter",
        Group = "Aerodynamic inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 1.0f,
        Min = 0.0f,
        Max = 1.0f)]
        public float HubLoadParam { get { return _hubLoadParam; } set { _hubLoadParam = value; } }

        // Geometry inputs
        [Spec(Label = "Outer diameter",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        QuantityName = "Length",
        Default = "0.55 [m]",
        Min = "0.0 [m]",
        Max = "100.0 [m]")]
        public Quantity Diameter {  get { return _diameter; } set { _diameter = value; } }

        /// <summary>
        /// Ratio from 0 to 1, passed with the diameter in metres to the geometry constructor.
        /// </summary>
        [Spec(Label = "Hub/tip rotor inlet",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true, Default = 0.6f,
        Min = 0.0f,
        Max = 1.0f)]
        public float HtrIn {  get { return _htrIn; } set { _htrIn = value; } }

        /// <summary>
        /// Ratio from 0 to 1 at the rotor outlet, also passed to the geometry constructor.
        /// </summary>
        [Spec(Label = "Hub/tip rotor outlet",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 0.6f,
        Min = 0.0f,
        Max = 1.0f)]
        public float HtrOut {  get { return _htrOut; } set { _htrOut = value; } }

        /// <summary>
        /// Aspect ratios for all three rows share the range 0.5 to 10, and the import enforces it.
        /// </summary>
        [Spec(Label = "IGV aspect ratio",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 3.0f,
        Min = 0.5f,
        Max = 10.0f)]
        public float RatioIGV {  get { return _ratioIGV; } set { _ratioIGV = value; } }

        /// <summary>
        /// The import parses this with Int32.TryParse, so a line such as "20.0" is refused.
        /// </summary>
        [Spec(Label = "IGV, number of vanes",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 20,
        Min = 3,
        Max = 100)]
        public int VanesIGV {  get { return _vanesIGV; } set { _vanesIGV = value; } }

        /// <summary>
        /// Profile trims for all three rows share the range 0.2 to 1.8, and the import enforces it.
        /// </summary>
        [Spec(Label = "IGV profile trim",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 1.0f,
        Min = 0.2f,
        Max = 1.8f)]
        public float TrimIGV {  get { return _trimIGV; } set { _trimIGV = value; } }

        /// <summary>
        /// Rotor aspect ratio, passed to the geometry constructor as RatioRotor.
        /// </summary>
        [Spec(Label = "Rotor aspect ratio",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 3.0f,
        Min = 0.5f,
        Max = 10.0f)]
        public float RatioRotor {  get { return _ratioRotor; } set { _ratioRotor = value; } }

        /// <summary>
        /// Rotor blade count, passed to the geometry constructor.
        /// </summary>
        [Spec(Label = "Rotor, number of vanes",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 30,
        Min = 3,
        Max = 100)]
        public int VanesRotor {  get { return _vanesRotor; } set { _vanesRotor = value; } }

        /// <summary>
        /// Rotor trim, passed to the geometry constructor as TrimRotor.
        /// </summary>
        [Spec(Label = "Rotor profile trim",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 1.0f,
        Min = 0.2f,
        Max = 1.8f)]
        public float TrimRotor {  get { return _trimRotor; } set { _trimRotor = value; } }

        /// <summary>
        /// OGV aspect ratio. It is passed to the geometry constructor even when OGV is false.
        /// </summary>
        [Spec(Label = "OGV aspect ratio",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 3.0f,
        Min = 0.5f,
        Max = 10.0f)]
        public float RatioOGV {  get { return _ratioOGV; } set { _ratioOGV = value; } }

        /// <summary>
        /// OGV vane count. It is passed to the geometry constructor even when OGV is false.
        /// </summary>
        [Spec(Label = "OGV, number of vanes",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true,
        Default = 20,
        Min = 3,
        Max = 100)]
        public int VanesOGV {  get { return _vanesOGV; } set { _vanesOGV = value; } }

        /// <summary>
        /// OGV trim. It is passed to the geometry constructor even when OGV is false.
        /// </summary>
        [Spec(Label = "OGV profile trim",
        Group = "Geometry inputs",
        Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.InputAndOutput,
        IsPersistent = true, Default = 1.0f,
        Min = 0.2f,
        Max = 1.8f)]
        public float TrimOGV {  get { return _trimOGV; } set { _trimOGV = value; } }

        // Performance
        [Spec(Label = "Power",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Power")]
        public Quantity Power { get { return _power; } set { _power = value; } }

        /// <summary>
        /// The solver value is wrapped in N m. Update stores it unchanged when SIunits is true and
        /// converts it to ftlb otherwise.
        /// </summary>
        [Spec(Label = "Torque",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Torque")]
        public Quantity Torque {  get { return _torque; } set { _torque = value; } }

        /// <summary>
        /// The solver value is wrapped in Pa and stored as Pa or as psi, depending on SIunits.
        /// </summary>
        [Spec(Label = "Outlet dynamic pressure",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Pressure")]
        public Quantity Pdyn {  get { return _pdyn; } set { _pdyn = value; } }

        /// <summary>
        /// Handled like Pdyn: Pa when SIunits is true, psi otherwise.
        /// </summary>
        [Spec(Label = "Downstream dynamic pressure",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Pressure")]
        public Quantity PdynPipe {  get { return _pdynPipe; } set { _pdynPipe = value; } }

        /// <summary>
        /// Filled from fan.Aero.EtaInput after the solver run.
        /// </summary>
        [Spec(Label = "Aerodynamic efficiency",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float Eta { get { return _eta; } set { _eta = value; } }

        /// <summary>
        /// Copied from fan.Aero.EtaTT after the run.
        /// </summary>
        [Spec(Label = "System efficiency (t-t)",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float EtaTT { get { return _etaTT; } set { _etaTT = value; } }

        /// <summary>
        /// Copied from fan.Aero.EtaTS after the run.
        /// </summary>
        [Spec(Label = "System efficiency (t-s)",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float EtaTS { get { return _etaTS; } set { _etaTS = value; } }

        /// <summary>
        /// Copied from fan.Aero.EtaTSPipe after the run.
        /// </summary>
        [Spec(Label = "Downstream system efficiency (t-s)",
        Group = "Performance",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float EtaTSPipe {  get { return _etaTSPipe; } set { _etaTSPipe = value; } }

        // Rotor
        [Spec(Label = "Mean flow coeff",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float PhiMean {  get { return _phiMean; } set { _phiMean = value; } }

        /// <summary>
        /// Copied from fan.Aero.LoadMean after the run.
        /// </summary>
        [Spec(Label = "Mean loading",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float LoadMean {  get { return _loadMean; } set { _loadMean = value; } }

        /// <summary>
        /// Copied from fan.Aero.MaxRotLoadMean. The constructor starts it at 1.0, not 0.
        /// </summary>
        [Spec(Label = "Max mean loading",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float MaxLoadMean {  get { return _maxLoadMean; } set { _maxLoadMean = value; } }

        /// <summary>
        /// Copied from fan.Aero.DeHallerRotMean after the run.
        /// </summary>
        [Spec(Label = "Mean DeHaller number",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float DeHallerRotMean {  get { return _deHallerRotMean; } set { _deHallerRotMean = value; } }

        /// <summary>
        /// Built from fan.Aero.Alpha2 as a quantity in degrees.
        /// </summary>
        [Spec(Label = "Mean gas exit angle",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Angle")]
        public Quantity AlphaRotMean {  get { return _alphaRotMean; } set { _alphaRotMean = value; } }

        /// <summary>
        /// Copied from fan.Aero.PhiHub after the run.
        /// </summary>
        [Spec(Label = "Hub flow coeff",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float PhiHub {  get { return _phiHub; } set { _phiHub = value; } }

        /// <summary>
        /// Copied from fan.Aero.LoadHub after the run.
        /// </summary>
        [Spec(Label = "Hub loading",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float LoadHub {  get { return _loadHub; } set { _loadHub = value; } }

        /// <summary>
        /// Copied from fan.Aero.MaxRotLoadHub. The constructor starts it at 1.0.
        /// </summary>
        [Spec(Label = "Max hub loading",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float MaxLoadHub {  get { return _maxLoadHub; } set { _maxLoadHub = value; } }

        /// <summary>
        /// Copied from fan.Aero.DeHallerRotHub after the run.
        /// </summary>
        [Spec(Label = "Hub DeHaller number",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float DeHallerRotHub {  get { return _deHallerRotHub; } set { _deHallerRotHub = value; } }

        /// <summary>
        /// Built from fan.Aero.Alpha2Hub as a quantity in degrees.
        /// </summary>
        [Spec(Label = "Hub gas exit angle",
        Group = "Rotor",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Angle")]
        public Quantity AlphaRotHub {  get { return _alphaRotHub; } set { _alphaRotHub = value; } }

        // OGV
        [Spec(Label = "Mean DeHaller number",
        Group = "OGV",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float DeHallerOGVMean {  get { return _deHallerOGVMean; } set { _deHallerOGVMean = value; } }

        /// <summary>
        /// Written from fan.Aero.Alpha3 in degrees, only when OGV is true.
        /// </summary>
        [Spec(Label = "Mean gas exit angle",
        Group = "OGV",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Angle")]
        public Quantity AlphaOGVMean {  get { return _alphaOGVMean; } set { _alphaOGVMean = value; } }

        /// <summary>
        /// Copied from fan.Aero.DeHallerOGVHub, only when OGV is true.
        /// </summary>
        [Spec(Label = "Hub DeHaller number",
        Group = "OGV",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public float DeHallerOGVHub {  get { return _deHallerOGVHub; } set { _deHallerOGVHub = value; } }

        /// <summary>
        /// Written from the same fan.Aero.Alpha3 value as AlphaOGVMean, only when OGV is true.
        /// </summary>
        [Spec(Label = "Hub gas exit angle",
        Group = "OGV",
        Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true,
        QuantityName = "Angle")]
        public Quantity AlphaOGVHub {  get {  return _alphaOGVHub; } set { _alphaOGVHub = value; } }

        // Arrays used for 3D model
        [Spec(Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public List<Quantity> HubX {  get { return _hubX; } set { _hubX = value; } }

        /// <summary>
        /// Hub Y coordinates in metres, paired by index with HubX.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public List<Quantity> HubY {  get { return _hubY; } set { _hubY = value; } }

        /// <summary>
        /// Shroud X coordinates in metres, 12 after an Update.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public List<Quantity> ShrX {  get { return _shrX; } set { _shrX = value; } }

        /// <summary>
        /// Shroud Y coordinates in metres, paired by index with ShrX.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly,
        Usage = SpecUsage.Output,
        IsPersistent = true)]
        public List<Quantity> ShrY {  get { return _shrY; } set { _shrY = value; } }
        #endregion

        /// <summary>
        /// The object starts in the Updated state. Every result starts at zero except the two
        /// maximum-loading values, which start at 1.0. The coordinate lists start empty, so readers
        /// never see null before the first Update. The input fields are not assigned here.
        /// </summary>
        public VistaAFDMeanline(string name, DataObjectContainer container) : base(name, container)
        {
            State = State.Updated;

            // The title is fixed text followed by TSBaseAddin.Release and a suffix. SetEditorTitle
            // builds the same text with a prefix added.
            _vistaAFDTitle = "Sample Fan Works                               Vista Axial Fan Design " +
            TSBaseAddin.Release + " : Meanline";

            _power = new Quantity(0.0, "kW");
            _torque = new Quantity(0.0, "N m");
            _pdyn = new Quantity(0.0, "Pa");
            _pdynPipe = new Quantity(0.0, "Pa");
            _eta = 0.0f;
            _etaTT = 0.0f;
            _etaTS = 0.0f;
            _etaTSPipe = 0.0f;
            _phiMean = 0.0f;
            _loadMean = 0.0f;
            _maxLoadMean = 1.0f;
            _deHallerRotMean = 0.0f;
            _alphaRotMean = new Quantity(0.0, "degree");
            _phiHub = 0.0f;
            _loadHub = 0.0f;
            _maxLoadHub = 1.0f;
            _deHallerRotHub = 0.0f;
            _alphaRotHub = new Quantity(0.0, "degree");
            _deHallerOGVMean = 0.0f;
            _alphaOGVMean = new Quantity(0.0, "degree");
            _deHallerOGVHub = 0.0f;
            _alphaOGVHub = new Quantity(0.0, "degree");

            // Empty lists, replaced wholesale by new lists on each Update.
            _hubX = new List<Quantity>();
            _hubY = new List<Quantity>();
            _shrX = new List<Quantity>();
            _shrY = new List<Quantity>();
        }

        /// <summary>
        /// "TS" is the same folder name Update passes to GetActiveAddinDirectoryPath when it builds
        /// the solver's working directory.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "TS";
        }

        /// <summary>
        /// Prefix used to build help identifiers for this object.
        /// </summary>
        public override string HelpIDPrefix
        {
            get { return "VistaAFD_BladeDesign"; }
        }

        /// <summary>
        /// Shows the design form modally. PopupOpen keeps a second form from opening for the same
        /// object, so a call made while the form is open only brings the existing editor forward.
        /// </summary>
        public override void Edit(IFullContext context)
        {
            // ShowDialog blocks until the form closes. PopupOpen is therefore true for exactly as
            // long as the form is on screen.
            if (PopupOpen == false)
            {
                // Se the flag to true to indicate that the form is open.
                PopupOpen = true;

                // Create the form.
                MeanlineGUIForm form = new MeanlineGUIForm(this, context.RootContext);

                // Attach an observer to keep the form title updated with the name of the design.
                EditorTitleObserver.Attach(context, this);

                // Show the form.
                form.ShowDialog(); 

                // Detach the observer so that it doesn't prevent anything from being freed.
                RemoveEditorLifetimeObservers();

                // Set the flag to false to indicate that the form has been closed.
                PopupOpen = false;
            }
            else
            {
                // Reached while a form is already open. No new form is created.
                BringEditorToFront();
            }
        }

        /// <summary>
        /// Runs the meanline calculation. It is allowed only on Win32 or Win64, or when the
        /// ShowBetaOptions preference is true, and otherwise throws a readable failure. Inside the
        /// try, any exception, including one from the solver, is rethrown as a
        /// UserReadableFailureException that carries the original message and keeps the original as
        /// the inner exception.
        /// </summary>
        public override void Update(IFullContext context)
        {
            // This test sits outside the try. A failure in the preference query or the bool cast
            // therefore reaches the caller without being wrapped.
            if ((ApplicationConfiguration.DefaultConfiguration.Platform == "Win32") ||
            (ApplicationConfiguration.DefaultConfiguration.Platform == "Win64") ||
            (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
            {
                try
                {
                // Declared outside the first lock block because the TransferData write much later
                // needs it.
                VistaAFDMeanlineProvider provider = null;
                Quantity value;
                // These locals share names with properties. Inside this method a bare name such as
                // Alpha1 means the local, which is why the read block writes this.Alpha1 to reach
                // the property.
                float Speed, Ps, Ms, P0, T0, Alpha1, Alpha3, EtaInput, MixLoss, HubVelFactor, HubLoadParam, Do, HtrIn,
                HtrOut, RatioIGV, RatioRotor, RatioOGV, TrimIGV, TrimRotor, TrimOGV;
                bool IGV, OGV;
                int VanesIGV, VanesRotor, VanesOGV;

                // The inputs are snapshotted under the container write lock, so the solver sees
                // one consistent set even if properties change while it runs.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // Picks the first VistaAFDMeanlineProvider in the same container. It receives
                    // the TransferData dictionary after the run.
                    provider = ListOperations.First(Container.GetDataObjectsByType<VistaAFDMeanlineProvider>());
                    // Each quantity is converted into the solver's fixed unit. For example, a
                    // speed entered as 48 rev s^-1 arrives here as 2880 rev min^-1.
                    Speed = (float)Omega.GetConvertedValue("rev min^-1");
                    Ps = (float)HeadRise.GetConvertedValue("Pa");
                    Ms = (float)MassFlow.GetConvertedValue("kg s^-1");
                    P0 = (float)StagPressure.GetConvertedValue("Pa");
                    T0 = (float)StagTemp.GetConvertedValue("K");
                    // Here this. is required, because the bare Alpha1 names the float local being
                    // assigned.
                    Alpha1 = (float)this.Alpha1.GetConvertedValue("degree");
                    Alpha3 = (float)this.Alpha3.GetConvertedValue("degree");
                    EtaInput = this.EtaInput;
                    MixLoss = this.MixLoss;
                    HubVelFactor = this.HubVelFactor;
                    HubLoadParam = this.HubLoadParam;
                    Do = (float)Diameter.GetConvertedValue("m");
                    HtrIn = this.HtrIn;
                    HtrOut = this.HtrOut;
                    IGV = this.IGV;
                    OGV = this.OGV;
                    RatioIGV = this.RatioIGV;
                    RatioRotor = this.RatioRotor;
                    RatioOGV = this.RatioOGV;
                    TrimIGV = this.TrimIGV;
                    TrimRotor = this.TrimRotor;
                    TrimOGV = this.TrimOGV;
                    VanesIGV = this.VanesIGV;
                    VanesRotor = this.VanesRotor;
                    VanesOGV = this.VanesOGV;
                }

                // Set up core objects
                aerodynamics aero = new aerodynamics(Speed, Ps, Ms, P0, T0, Alpha1, Alpha3, EtaInput, MixLoss,
                HubVelFactor, HubLoadParam);
                // The geometry object gets the diameter in metres, both hub/tip ratios, the vane
                // row switches and the per-row ratio, trim and count.
                geometry geom = new geometry(Do, HtrIn, HtrOut, IGV, OGV, RatioIGV, RatioRotor, RatioOGV,
                TrimIGV, TrimRotor, TrimOGV, VanesIGV, VanesRotor, VanesOGV);
                // Solver control settings are fixed here and are not exposed as properties.
                control control = new control(3, 3, 5000, 0.001f, 0.5f);
                // Get the project folder from Workbench for use in the Vista AFD project folders
                char separator = Path.DirectorySeparatorChar;
                // The working directory is the active add-in directory for this system under the
                // "TS" folder, with a directory separator appended.
                string folder = GetSystemID(context);
                string dir = context.Project.FileManager.GetActiveAddinDirectoryPath(folder, "TS") + separator;
                // The Fan object combines the three setup objects with a name, the working
                // directory and TSBaseAddin.Sc90Path.
                Fan fan = new Fan(aero, geom, control, "AFD", dir, TSBaseAddin.Sc90Path);
                // Runs with no lock held. It fills fan.Aero and fan.Geom, which the next block
                // reads.
                fan.Meanline();

                // All results are written inside one lock, so observers do not see a mix of old
                // and new outputs.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // The solver gives power in W, which is stored in kW for SI or in HP
                    // otherwise. For example, 7500 W becomes 7.5 kW.
                    value = new Quantity(fan.Aero.Power, "W");
                    if (SIunits == true)
                        context.Project.SetProperty(GetDataReference(), "Power", value.ConvertUnit("kW"));
                    else
                        context.Project.SetProperty(GetDataReference(), "Power", value.ConvertUnit("HP"));

                    // Torque needs no conversion in SI, since the solver value is already in N m.
                    value = new Quantity(fan.Aero.Torque, "N m");
                    if (SIunits == true)
                        context.Project.SetProperty(GetDataReference(), "Torque", value);
                    else
                        context.Project.SetProperty(GetDataReference(), "Torque", value.ConvertUnit("ftlb"));

                    // Dynamic pressures arrive in Pa and are converted to psi only in non-SI mode.
                    value = new Quantity(fan.Aero.Pdyn, "Pa");
                    if (SIunits == true)
                        context.Project.SetProperty(GetDataReference(), "Pdyn", value);
                    else
                        context.Project.SetProperty(GetDataReference(), "Pdyn", value.ConvertUnit("psi"));

                    value = new Quantity(fan.Aero.PdynPipe, "Pa");
                    if (SIunits == true)
                        context.Project.SetProperty(GetDataReference(), "PdynPipe", value);
                    else
                        context.Project.SetProperty(GetDataReference(), "PdynPipe", value.ConvertUnit("psi"));

                    // The efficiency and coefficient results are plain numbers and go in
                    // unconverted.
                    context.Project.SetProperty(GetDataReference(), "Eta", fan.Aero.EtaInput);
                    context.Project.SetProperty(GetDataReference(), "EtaTT", fan.Aero.EtaTT);
                    context.Project.SetProperty(GetDataReference(), "EtaTS", fan.Aero.EtaTS);
                    context.Project.SetProperty(GetDataReference(), "EtaTSPipe", fan.Aero.EtaTSPipe);
                    context.Project.SetProperty(GetDataReference(), "PhiMean", fan.Aero.PhiMean);
                    context.Project.SetProperty(GetDataReference(), "LoadMean", fan.Aero.LoadMean);
                    context.Project.SetProperty(GetDataReference(), "MaxLoadMean", fan.Aero.MaxRotLoadMean);
                    context.Project.SetProperty(GetDataReference(), "DeHallerRotMean", fan.Aero.DeHallerRotMean);
                    // The value variable is reused for each angle result, each time wrapped as a
                    // quantity in degrees.
                    value = new Quantity(fan.Aero.Alpha2, "degree");
                    context.Project.SetProperty(GetDataReference(), "AlphaRotMean", value);
                    context.Project.SetProperty(GetDataReference(), "PhiHub", fan.Aero.PhiHub);
                    context.Project.SetProperty(GetDataReference(), "LoadHub", fan.Aero.LoadHub);
                    context.Project.SetProperty(GetDataReference(), "MaxLoadHub", fan.Aero.MaxRotLoadHub);
                    context.Project.SetProperty(GetDataReference(), "DeHallerRotHub", fan.Aero.DeHallerRotHub);
                    value = new Quantity(fan.Aero.Alpha2Hub, "degree");
                    context.Project.SetProperty(GetDataReference(), "AlphaRotHub", value);

                    // This tests the OGV local from the snapshot, not the property, so it matches
                    // what the geometry object was given.
                    if (OGV == true)
                    {
                        context.Project.SetProperty(GetDataReference(), "DeHallerOGVMean", fan.Aero.DeHallerOGVMean);
                        value = new Quantity(fan.Aero.Alpha3, "degree");
                        context.Project.SetProperty(GetDataReference(), "AlphaOGVMean", value);
                        context.Project.SetProperty(GetDataReference(), "DeHallerOGVHub", fan.Aero.DeHallerOGVHub);
                        value = new Quantity(fan.Aero.Alpha3, "degree");
                        context.Project.SetProperty(GetDataReference(), "AlphaOGVHub", value);
                    }

                    // New lists are built and assigned through SetProperty rather than changing
                    // the existing ones in place.
                    List<Quantity> hubX = new List<Quantity>();
                    List<Quantity> hubY = new List<Quantity>();
                    List<Quantity> shrX = new List<Quantity>();
                    List<Quantity> shrY = new List<Quantity>();
                    // Takes the first 12 outline points of hub and shroud, converting each X and Y
                    // into a quantity in metres.
                    for (int i = 0; i < 12; i++)
                    {
                        hubX.Add(new Quantity(fan.Geom.Hub[i].X, "m"));
                        hubY.Add(new Quantity(fan.Geom.Hub[i].Y, "m"));
                        shrX.Add(new Quantity(fan.Geom.Shr[i].X, "m"));
                        shrY.Add(new Quantity(fan.Geom.Shr[i].Y, "m"));
                    }
                    // Each list replaces its property wholesale.
                    context.Project.SetProperty(GetDataReference(), "HubX", hubX);
                    context.Project.SetProperty(GetDataReference(), "HubY", hubY);
                    context.Project.SetProperty(GetDataReference(), "ShrX", shrX);
                    context.Project.SetProperty(GetDataReference(), "ShrY", shrY);
                }

                // Maps each property name to a list holding the value as text, plus a unit string
                // where the value has one. Numbers come from the snapshot in the solver's fixed
                // units, for example speed in rev min^-1 and pressures in Pa, whatever SIunits
                // says.
                Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();
                parameters.Add("SIunits", new List<string>() { this.SIunits.ToString() });
                parameters.Add("IGV", new List<string>() { IGV.ToString() });
                parameters.Add("OGV", new List<string>() { OGV.ToString() });
                parameters.Add("Omega", new List<string>() { Speed.ToString(), "rev min^-1" });
                parameters.Add("MassFlow", new List<string>() { Ms.ToString(), "kg s^-1" });
                parameters.Add("StagPressure", new List<string>() { P0.ToString(), "Pa" });
                parameters.Add("StagTemp", new List<string>() { T0.ToString(), "K" });
                parameters.Add("HeadRise", new List<string>() { Ps.ToString(), "Pa" });
                parameters.Add("EtaInput", new List<string>() { EtaInput.ToString() });
                parameters.Add("Alpha1", new List<string>() { Alpha1.ToString(), "degree" });
                parameters.Add("Alpha3", new List<string>() { Alpha3.ToString(), "degree" });
                parameters.Add("MixLoss", new List<string>() { MixLoss.ToString() });
                parameters.Add("HubVelFactor", new List<string>() { HubVelFactor.ToString() });
                parameters.Add("HubLoadParam", new List<string>() { HubLoadParam.ToString() });
                parameters.Add("Diameter", new List<string>() { Do.ToString(), "m" });
                parameters.Add("HtrIn", new List<string>() { HtrIn.ToString() });
                parameters.Add("HtrOut", new List<string>() { HtrOut.ToString() });
                parameters.Add("RatioIGV", new List<string>() { RatioIGV.ToString() });
                parameters.Add("VanesIGV", new List<string>() { VanesIGV.ToString() });
                parameters.Add("TrimIGV", new List<string>() { TrimIGV.ToString() });
                parameters.Add("RatioRotor", new List<string>() { RatioRotor.ToString() });
                parameters.Add("VanesRotor", new List<string>() { VanesRotor.ToString() });
                parameters.Add("TrimRotor", new List<string>() { TrimRotor.ToString() });
                parameters.Add("RatioOGV", new List<string>() { RatioOGV.ToString() });
                parameters.Add("VanesOGV", new List<string>() { VanesOGV.ToString() });
                parameters.Add("TrimOGV", new List<string>() { TrimOGV.ToString() });

                // Hands the input set to the provider object, under its own lock.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    context.Project.SetProperty(provider.GetDataReference(), "TransferData", parameters);
                }

                // The object is marked Updated and the container signalled only after all results
                // and the transfer are written.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    context.Project.SetProperty(GetDataReference(), "State", State.Updated);
                    Container.SignalUpdated();
                }
                }
                catch (Exception ex)
                {
                    // Throw an exception to report a failure to the update. This is seen by the user.
                    throw new UserReadableFailureException(ex.Message.ToString(), ex);
                }
            }
            else
            {
                // Reached when the platform is neither Win32 nor Win64 and beta options are off.
                // No calculation runs.
                throw new UserReadableFailureException(Message.Format("Vista AFD is only available on Windows platforms."));
            }
        }

        /// <summary>
        /// Puts the given title in front of the same fixed text the constructor uses, replacing any
        /// earlier title.
        /// </summary>
        public override void SetEditorTitle(string title)
        {
            _vistaAFDTitle = title + 
            "Sample Fan Works                               Vista Axial Fan Design " + TSBaseAddin.Release + " : Meanline";
        }

        /// <summary>
        /// Reads design inputs from a text file. At each line containing the marker it skips three
        /// lines, then reads 26 lines in a fixed order: units flag, speed, head rise, mass flow,
        /// stagnation pressure, temperature, two angles, efficiency, mixing loss, hub velocity
        /// factor, hub loading, diameter, two hub/tip ratios, IGV and OGV flags, three aspect
        /// ratios, three trims and three vane counts. Any bad line throws before a single property
        /// is written.
        /// </summary>
        public void ImportBGDFile(IFullContext context, string filename)
        {
            // Becomes true only after a whole block has been read and checked.
            bool exists = false;
            string line;
            // These locals hold the parsed values until every check has passed. Properties are
            // written only at the end.
            bool siUnits = false;
            float Speed = 0f, Ps = 0f, Ms = 0f, P0 = 0f, T0 = 0f, Alpha1 = 0f, Alpha3 = 0f, EtaInput = 0f,
            MixLoss = 0f, HubVelFactor = 0f, HubLoadParam = 0f, Do = 0f, HtrIn = 0f, HtrOut = 0f, RatioIGV = 0f,
            RatioRotor = 0f, RatioOGV = 0f, TrimIGV = 0f, TrimRotor = 0f, TrimOGV = 0f;
            bool IGV = false, OGV = false;
            int VanesIGV = 0, VanesRotor = 0, VanesOGV = 0;

            // The file is opened read-only. FileMode.Open throws if the file is missing, and that
            // exception is not wrapped.
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (StreamReader streamReader = new StreamReader(fileStream))
            {
            // en-US formatting fixes '.' as the decimal point, so "0.85" parses as 0.85 whatever
            // the user's locale.
            IFormatProvider provider = new System.Globalization.CultureInfo("en-US");

            // Read the file searching for the Vista AFD data
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            // The scan goes on past a block. If the marker appears again, the later block's values
            // overwrite the earlier ones, so the last block wins.
            while ((line = streamReader.ReadLine()) != null)
            {
                // Contains is case-sensitive and matches the marker anywhere within the line.
                if (line.Contains("$$$VistaAFD") == true)
                {
                    // Three lines after the marker are discarded. The fourth read is the units
                    // flag.
                    line = streamReader.ReadLine();
                    line = streamReader.ReadLine();
                    line = streamReader.ReadLine();
                    line = streamReader.ReadLine();
                    // Boolean.TryParse takes "true" or "false" in any case, but "1" fails. If the
                    // file ends early, ReadLine returns null and TryParse fails, so a truncated
                    // block gives the same error.
                    if (!(Boolean.TryParse(line, out siUnits)))
                    {
                        // Throw an exception so the error from failing to parse will be understandable by the user.
                        throw new UserReadableFailureException("Error reading the units flag. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Speed must be above zero. For example, "2880.4" passes and is later stored
                    // rounded to 2880.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Speed)) || Speed <= 0f)
                    {
                        throw new UserReadableFailureException("Error reading the rotational speed. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Head rise must be above zero. It is read in whichever unit system the flag
                    // selects.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Ps)) || Ps <= 0f)
                    {
                        throw new UserReadableFailureException("Error reading the total head rise. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Mass flow must be above zero.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Ms)) || Ms <= 0f)
                    {
                        throw new UserReadableFailureException("Error reading the mass flow rate. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Inlet total pressure must be above zero.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out P0)) || P0 <= 0f)
                    {
                        throw new UserReadableFailureException("Error reading the inlet total pressure. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Temperature is only required to parse. It has no range check.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out T0)))
                    {
                        throw new UserReadableFailureException("Error reading the inlet total temperature. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Both angle lines must lie between -90 and 90 inclusive.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Alpha1)) || Alpha1 < -90 || Alpha1 > 90)
                    {
                        throw new UserReadableFailureException("Error reading the IGV exit angle. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Alpha3)) || Alpha3 < -90 || Alpha3 > 90)
                    {
                        throw new UserReadableFailureException("Error reading the OGV exit angle. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // The efficiency must be above 0 and at most 1.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out EtaInput)) || EtaInput <= 0 || EtaInput > 1)
                    {
                        throw new UserReadableFailureException("Error reading the efficiency estimate. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Mixing loss must lie between 0 and 1 inclusive.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out MixLoss)) || MixLoss < 0 || MixLoss > 1)
                    {
                        throw new UserReadableFailureException("Error reading the downstream mixing losses. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // The hub velocity factor must lie between 0 and 1 inclusive.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out HubVelFactor)) || HubVelFactor < 0 || HubVelFactor > 1)
                    {
                        throw new UserReadableFailureException("Error reading the hub velocity deficit factor. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // The hub loading parameter must lie between 0 and 1 inclusive.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out HubLoadParam)) || HubLoadParam < 0 || HubLoadParam > 1)
                    {
                        throw new UserReadableFailureException("Error reading the hub loading parameter. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Zero is accepted for the diameter. Only negative values are refused.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out Do)) || Do < 0)
                    {
                        throw new UserReadableFailureException("Error reading the outer diameter. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Both hub/tip ratios must lie between 0 and 1 inclusive.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out HtrIn)) || HtrIn < 0f || HtrIn > 1f)
                    {
                        throw new UserReadableFailureException("Error reading the hub/tip rotor in. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out HtrOut)) || HtrOut < 0 || HtrOut > 1)
                    {
                        throw new UserReadableFailureException("Error reading the hub/tip rotor out. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // The IGV and OGV flags are read as booleans, the same way as the units flag.
                    if (!(Boolean.TryParse(line, out IGV)))
                    {
                        throw new UserReadableFailureException("Error reading the IGV flag. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(Boolean.TryParse(line, out OGV)))
                    {
                        throw new UserReadableFailureException("Error reading the OGV flag. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Aspect ratio checks compare a float with double literals. 0.5 and 10 are
                    // exact, so the bounds hold as written.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out RatioIGV)) || RatioIGV < 0.5 || RatioIGV > 10)
                    {
                        throw new UserReadableFailureException("Error reading the IGV aspect ratio. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out RatioRotor)) || RatioRotor < 0.5 || RatioRotor > 10)
                    {
                        throw new UserReadableFailureException("Error reading the rotor aspect ratio. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out RatioOGV)) || RatioOGV < 0.5 || RatioOGV > 10)
                    {
                        throw new UserReadableFailureException("Error reading the OGV aspect ratio. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // The trim bounds 0.2 and 1.8 are double literals compared against the float
                    // widened to double.
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out TrimIGV)) || TrimIGV < 0.2 || TrimIGV > 1.8)
                    {
                        throw new UserReadableFailureException("Error reading the IGV profile trim. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out TrimRotor)) || TrimRotor < 0.2 || TrimRotor > 1.8)
                    {
                        throw new UserReadableFailureException("Error reading the rotor profile trim. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(float.TryParse(line, NumberStyles.Float, provider, out TrimOGV)) || TrimOGV < 0.2 || TrimOGV > 1.8)
                    {
                        throw new UserReadableFailureException("Error reading the OGV profile trim. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    // Int32.TryParse here uses the current culture and integer style, and the
                    // count must lie between 3 and 100.
                    if (!(Int32.TryParse(line, out VanesIGV)) || VanesIGV < 3 || VanesIGV > 100)
                    {
                        throw new UserReadableFailureException("Error reading the number of IGV vanes. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(Int32.TryParse(line, out VanesRotor)) || VanesRotor < 3 || VanesRotor > 100)
                    {
                        throw new UserReadableFailureException("Error reading the number of rotor vanes. Please check the BladeGen file");
                    }

                    line = streamReader.ReadLine();
                    if (!(Int32.TryParse(line, out VanesOGV)) || VanesOGV < 3 || VanesOGV > 100)
                    {
                        throw new UserReadableFailureException("Error reading the number of OGV vanes. Please check the BladeGen file");
                    }
                    // This is set after the last check, so a block that fails partway never counts
                    // as found.
                    exists = true;
                }
            }
            }

            // A file with no marker line, or one where every block failed, ends here. No property
            // is changed.
            if (exists == false)
            {
                throw new UserReadableFailureException("No VistaAFD data found in BladeGen file.");
            }

            // Every input is written inside one lock.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Update the object with the design data
                context.Project.SetProperty(GetDataReference(), "SIunits", siUnits);
                // The two unit flags are always written as opposites.
                context.Project.SetProperty(GetDataReference(), "ImperialUnits", !siUnits);
                // Speed is rounded to whole rev min^-1. Math.Round rounds exact halves to even, so
                // 2880.5 becomes 2880 and 2881.5 becomes 2882.
                context.Project.SetProperty(GetDataReference(), "Omega", new Quantity(Math.Round(Speed, 0), "rev min^-1"));
                context.Project.SetProperty(GetDataReference(), "Alpha1", new Quantity(Math.Round(Alpha1, 3), "degree"));
                context.Project.SetProperty(GetDataReference(), "Alpha3", new Quantity(Math.Round(Alpha3, 3), "degree"));
                // Floats are widened to double and rounded to three places. For example, 0.85312
                // is stored as 0.853.
                context.Project.SetProperty(GetDataReference(), "EtaInput", Math.Round(EtaInput, 3));
                context.Project.SetProperty(GetDataReference(), "MixLoss", Math.Round(MixLoss, 3));
                context.Project.SetProperty(GetDataReference(), "HubVelFactor", Math.Round(HubVelFactor, 3));
                context.Project.SetProperty(GetDataReference(), "HubLoadParam", Math.Round(HubLoadParam, 3));
                context.Project.SetProperty(GetDataReference(), "HtrIn", Math.Round(HtrIn, 3));
                context.Project.SetProperty(GetDataReference(), "HtrOut", Math.Round(HtrOut, 3));
                // The flags are stored exactly as parsed.
                context.Project.SetProperty(GetDataReference(), "IGV", IGV);
                context.Project.SetProperty(GetDataReference(), "OGV", OGV);
                context.Project.SetProperty(GetDataReference(), "RatioIGV", Math.Round(RatioIGV, 3));
                context.Project.SetProperty(GetDataReference(), "RatioRotor", Math.Round(RatioRotor, 3));
                context.Project.SetProperty(GetDataReference(), "RatioOGV", Math.Round(RatioOGV, 3));
                context.Project.SetProperty(GetDataReference(), "TrimIGV", Math.Round(TrimIGV, 3));
                context.Project.SetProperty(GetDataReference(), "TrimRotor", Math.Round(TrimRotor, 3));
                context.Project.SetProperty(GetDataReference(), "TrimOGV", Math.Round(TrimOGV, 3));
                // Vane counts need no rounding and are stored as the parsed integers.
                context.Project.SetProperty(GetDataReference(), "VanesIGV", VanesIGV);
                context.Project.SetProperty(GetDataReference(), "VanesRotor", VanesRotor);
                context.Project.SetProperty(GetDataReference(), "VanesOGV", VanesOGV);

                // Only these five dimensional inputs depend on the units flag. Speed and the
                // angles are always taken as rev min^-1 and degrees.
                if (siUnits == true)
                {
                    context.Project.SetProperty(GetDataReference(), "HeadRise", new Quantity(Math.Round(Ps, 3), "Pa"));
                    context.Project.SetProperty(GetDataReference(), "MassFlow", new Quantity(Math.Round(Ms, 3), "kg s^-1"));
                    context.Project.SetProperty(GetDataReference(), "StagPressure", new Quantity(Math.Round(P0, 3), "Pa"));
                    context.Project.SetProperty(GetDataReference(), "StagTemp", new Quantity(Math.Round(T0, 3), "K"));
                    context.Project.SetProperty(GetDataReference(), "Diameter", new Quantity(Math.Round(Do, 3), "m"));
                }
                else
                {
                    // In non-SI mode the file numbers are not converted, only labelled. For
                    // example, a pressure line of 14.7 becomes 14.7 psi.
                    context.Project.SetProperty(GetDataReference(), "HeadRise", new Quantity(Math.Round(Ps, 3), "psi"));
                    context.Project.SetProperty(GetDataReference(), "MassFlow", new Quantity(Math.Round(Ms, 3), "lb s^-1"));
                    context.Project.SetProperty(GetDataReference(), "StagPressure", new Quantity(Math.Round(P0, 3), "psi"));
                    context.Project.SetProperty(GetDataReference(), "StagTemp", new Quantity(Math.Round(T0, 3), "F"));
                    context.Project.SetProperty(GetDataReference(), "Diameter", new Quantity(Math.Round(Do, 3), "in"));
                }
            }
        }
    }
}
