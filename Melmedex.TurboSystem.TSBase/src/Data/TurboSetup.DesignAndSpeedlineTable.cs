/*
 * Holds the data behind a turbomachinery data-setup editor as Spec-attributed properties: design
 * inputs, hidden stored results and references, and a speedline table of rotational speed
 * percentages with their mass flow rates. The table lives in three parallel lists. _speeds holds
 * one speed per line, _nFlows holds one active-flow count per line, and _massFlowRates holds one
 * row of flow slots per line. A line counts as active when its flow count is positive, and a slot
 * counts when its value in kg/s is positive. Setting NSpeeds adds or drops lines through
 * UpdateSpeeds, which resizes each affected row through UpdateFlowRates. The per-line properties
 * write through SetOmega, SetNFlow and SetFlowRate, which recount the table and assign the
 * _nSpeeds backing field directly; while the lists are null these setters store into a
 * per-property field instead.
 */
#region Using directives

using System.Collections.Generic;

using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using Melmedex.Core.Units;
#endregion // using directives

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Top-level data object necessary for Turbomachinery Data Setup
    /// </summary>
    public partial class TurboSetup : VistaToolsDataObject
    {
        #region Methods
        /// <summary>
        /// Returns a constant directory name; the result does not depend on any setup state.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "TS";
        }

        /// <summary>
        /// Constant prefix that does not vary with the object's data.
        /// </summary>
        public override string HelpIDPrefix
        {
            get
            {
                return "Turbo Setup";
            }
        }

        public override void SetEditorTitle(string title)
        {
            // The incoming title is prepended with no separator, so a title of "Case A - " yields
            // "Case A - Turbomachinery Data Setup " followed by the release text.
            _turboSetupTitle = title + "Turbomachinery Data Setup " + TSBaseAddin.Release;
        }

        #region Design Data
        /// <summary>
        /// SIunits and ImperialUnits are independent flags; setting one does not clear the other,
        /// so callers must keep them consistent.
        /// </summary>
        [Spec(Label = "SI", Group = "Units", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = true)]
        public bool SIunits
        {
            get { return _siUnits; }
            set { _siUnits = value; }
        }

        [Spec(Label = "Imperial", Group = "Units", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = false)]
        public bool ImperialUnits
        {
            get { return _imperialUnits; }
            set { _imperialUnits = value; }
        }

        [Spec(Label = "Component configuration", Group = "Configuration and Meshing", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = TurboSetupTypes.ComponentConfigType.Impeller)]
        public TurboSetupTypes.ComponentConfigType ComponentConfig
        {
            get { return _componentConfig; }
            set { _componentConfig = value; }
        }

        [Spec(Label = "Tip configuration", Group = "Configuration and Meshing", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = VistaCommonTypes.ImpellerType.Shrouded)]
        public VistaCommonTypes.ImpellerType TipConfig
        {
            get { return _tipConfig; }
            set { _tipConfig = value; }
        }

        [Spec(Label = "Include tip clearance", Group = "Configuration and Meshing", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = true)]
        public bool UseTipClearance
        {
            get { return _useTipClearance; }
            set { _useTipClearance = value; }
        }

        [Spec(Label = "Rotational direction", Group = "Configuration and Meshing", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = RotationType.CounterClockWise)]
        public RotationType RotationalDirection
        {
            get { return _rotationalDirection; }
            set { _rotationalDirection = value; }
        }

        /// <summary>
        /// The Min of 50000 is declared only in the Spec attribute; the setter stores any value
        /// unchanged.
        /// </summary>
        [Spec(Label = "Target passage node count", Group = "Configuration and Meshing", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = 150000, Min = 50000)]
        public int MeshNodeCount
        {
            get { return _meshNodeCount; }
            set { _meshNodeCount = value; }
        }

        [Spec(Label = "Inlet stagnation temperature", Group = "Stagnation Properties", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "288.0 [K]", QuantityName = "Temperature", Min = "0.0 [K]")]
        public Quantity StagTemp
        {
            get { return _stagTemp; }
            set { _stagTemp = value; }
        }

        [Spec(Label = "Inlet stagnation pressure", Group = "Stagnation Properties", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "101.325 [kPa]", QuantityName = "Pressure", Min = "0.0 [kPa]")]
        public Quantity StagPressure
        {
            get { return _stagPressure; }
            set { _stagPressure = value; }
        }

        /// <summary>
        /// The -90 to 90 degree range is carried by the Spec attribute, not enforced by the setter.
        /// </summary>
        [Spec(Label = "Inlet angle", Group = "Flow Inlet Direction", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "0.0 [degree]", QuantityName = "Angle", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
        public Quantity Alpha3
        {
            get { return _alpha3; }
            set { _alpha3 = value; }
        }

        [Spec(Label = "Radial distribution", Group = "Flow Inlet Direction", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = TurboSetupTypes.PreswirlType.Uniform)]
        public TurboSetupTypes.PreswirlType Preswirl
        {
            get { return _preswirl; }
            set { _preswirl = value; }
        }

        /// <summary>
        /// Absolute rotational speed as a Quantity; the per-speedline speeds below are plain
        /// integers stored separately in Speeds.
        /// </summary>
        [Spec(Label = "Rotational speed", Group = "Base Duty", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "90000.0 [rev min^-1]", QuantityName = "Angular Velocity", Min = "0.0 [rev min^-1]")]
        public Quantity Omega
        {
            get { return _omega; }
            set { _omega = value; }
        }

        [Spec(Label = "Mass flow rate", Group = "Base Duty", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "0.6 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
        public Quantity MassFlow
        {
            get { return _massFlow; }
            set { _massFlow = value; }
        }

        #endregion // Design Data

        #region Hidden properties

        /// <summary>
        /// The hidden properties below are persisted but not parameterizable, and each is a plain
        /// pass-through to its backing field.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public DataReference BaseSpeedParam { get { return _baseSpeedParam; } set { _baseSpeedParam = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public DataReference BaseDutyPoint { get { return _baseDutyPoint; } set { _baseDutyPoint = value; } }

        /// <summary>
        /// Nested store: each DataReference key maps to a list of lists, and each inner element
        /// maps DataReferences to Quantity values.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>> Results { get { return _results; } set { _results = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public Dictionary<DataReference, Dictionary<DataReference, Quantity>> BaseDutyResults { get { return _baseDutyResults; } set { _baseDutyResults = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public string XField { get { return _xField; } set { _xField = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public string YField { get { return _yField; } set { _yField = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public bool IncludeOutOfDate { get { return _includeOutOfDate; } set { _includeOutOfDate = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public DataReference SpeedParam { get { return _speedParam; } set { _speedParam = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public DataReference MassParam { get { return _massParam; } set { _massParam = value; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public DataReference MaxIterParam { get { return _maxIterParam; } set { _maxIterParam = value; } }

        /// <summary>
        /// Spec allows 0 to 15 speedlines; the setter stores the value first and then rebalances
        /// the table when the speed list exists.
        /// </summary>
        [Spec(Label = "Number of speedlines", Group = "Speedlines", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public int NSpeeds
        {
            get
            {
                return _nSpeeds;
            }
            set
            {
                _nSpeeds = value;
                // Without _speeds, UpdateSpeeds could not pick which lines to drop, so only the
                // count is recorded.
                if (_speeds != null)
                {
                    UpdateSpeeds(value);
                }
            }
        }

        /// <summary>
        /// Not persisted; read from the addin each time and used as the loop bound over _nFlows and
        /// _speeds, so those lists need at least this many entries.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = false)]
        public int MaxSpeedlines { get { return TSBaseAddin.TurboSetupMaxSpeedlines; } }

        /// <summary>
        /// One row per speedline; a slot with a value of 0 kg/s or less is treated as unused by
        /// FlowCount and UpdateFlowRates.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public List<List<Quantity>> MassFlowRates { get { return _massFlowRates; } set { _massFlowRates = value; } }

        /// <summary>
        /// Loop bound over each _massFlowRates row, so every row needs at least this many entries.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = false)]
        public int MaxFlowrates { get { return TSBaseAddin.TurboSetupMaxFlowrates; } }

        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public List<List<DataReference>> OperatingPts { get { return _operatingPts; } set { _operatingPts = value; } }

        /// <summary>
        /// Integer speed percentage per speedline; only entries whose line has a positive flow
        /// count take part when lines are dropped.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public List<int> Speeds { get { return _speeds; } set { _speeds = value; } }

        /// <summary>
        /// Per-line count of flow rates; a positive value marks the speedline as active, and zero
        /// marks it free for reuse.
        /// </summary>
        [Spec(Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false)]
        public List<int> NFlows { get { return _nFlows; } set { _nFlows = value; } }

        /// <summary>
        /// Counts active speedlines by scanning the first MaxSpeedlines entries of _nFlows for
        /// positive counts.
        /// </summary>
        private int SpeedCount()
        {
            int cnt = 0;
            // A null flow-count list yields zero active lines rather than failing.
            if (_nFlows != null)
            {
                for (int i = 0; i < MaxSpeedlines; i++)
                {
                    if (_nFlows[i] > 0)
                        ++cnt;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Counts the slots in one speedline row whose value converted to kg/s is positive, so zero
        /// and negative entries are ignored.
        /// </summary>
        private int FlowCount(int speed)
        {
            int cnt = 0;
            for (int i = 0; i < MaxFlowrates; i++)
            {
                if (_massFlowRates[speed][i].GetConvertedValue("kg s^-1") > 0)
                    ++cnt;
            }
            return cnt;
        }

        /// <summary>
        /// Brings the number of positive flow rates on one speedline up or down to nflows; does
        /// nothing while _massFlowRates is null.
        /// </summary>
        private void UpdateFlowRates(int speedline, int nflows)
        {
            if (_massFlowRates != null)
            {
                int flowCount = FlowCount(speedline);
                if (flowCount < nflows)
                {
                    // When growing, the first free slots (value at most zero) are filled in index
                    // order, each with 0.6 kg/s. For example, row [0.5, 0, 0, ...] with nflows 3
                    // becomes [0.5, 0.6, 0.6, ...].
                    int count = nflows - flowCount;
                    for (int i = 0; i < MaxFlowrates; i++)
                    {
                        if (_massFlowRates[speedline][i].GetConvertedValue("kg s^-1") <= 0)
                        {
                            _massFlowRates[speedline][i] = new Quantity(0.6, "kg s^-1");
                            --count;
                        }
                        // Stops once enough slots are filled; if the row runs out of free slots
                        // first, the row ends with fewer than nflows rates.
                        if (count == 0) break;
                    }
                }
                else if (flowCount > nflows)
                {
                    // When shrinking, removes the largest remaining rate once per excess entry.
                    // For example, [0.5, 0.7, 0.6] with nflows 1 zeroes 0.7, then 0.6, leaving
                    // 0.5.
                    for (int j = flowCount - nflows; j > 0; --j)
                    {
                        double maxFlow = 0;
                        int iMaxFlow = 0;
                        for (int i = 0; i < MaxFlowrates; i++)
                        {
                            // Strict comparison means the earliest slot wins among equal maxima.
                            if (_massFlowRates[speedline][i].GetConvertedValue("kg s^-1") > maxFlow)
                            {
                                maxFlow = _massFlowRates[speedline][i].GetConvertedValue("kg s^-1");
                                iMaxFlow = i;
                            }
                        }
                        // Removal writes a zero Quantity, which FlowCount then treats as an unused
                        // slot.
                        _massFlowRates[speedline][iMaxFlow] = new Quantity(0, "kg s^-1");
                    }
                }
            }
        }

        /// <summary>
        /// Adds or drops whole speedlines until SpeedCount matches nspeeds; each line changed also
        /// has its flow row resized.
        /// </summary>
        private void UpdateSpeeds(int nspeeds)
        {
            int speedCount = SpeedCount();
            if (speedCount < nspeeds)
            {
                int count = nspeeds - speedCount;
                
                for (int i = 0; i < MaxSpeedlines; i++)
                {
                    // Lines are activated in index order, reusing any line whose flow count is
                    // zero, and each starts with two flow rates filled by UpdateFlowRates.
                    if (_nFlows[i] == 0)
                    {
                        _nFlows[i] = 2;
                        UpdateFlowRates(i, 2);
                        --count;
                    }
                    if (count == 0) break;
                }
            }
            else if (speedCount > nspeeds)
            {
                // Dropping removes the active line with the lowest speed once per excess line. For
                // example, speeds [100, 80, 90] with nspeeds 1 drops 80 first, then 90.
                for (int j = speedCount - nspeeds; j > 0; --j)
                {
                    // Starting value for the minimum search; only active lines with a smaller
                    // speed can replace it, and ties keep the earliest index.
                    int minSpeed = 1000000;
                    int iMinSpeed = 0;
                    for (int i = 0; i < MaxSpeedlines; i++)
                    {
                        if (_nFlows[i] > 0 && _speeds[i] < minSpeed)
                        {
                            minSpeed = _speeds[i];
                            iMinSpeed = i;
                        }
                    }
                    // Zeroing the count deactivates the line, and UpdateFlowRates with 0 clears
                    // every positive rate in its row.
                    _nFlows[iMinSpeed] = 0;
                    UpdateFlowRates(iMinSpeed, 0);
                }
            }
        }

        /// <summary>
        /// Sets the flow count for one speedline. While _nFlows is null, the value goes to the
        /// property's own field instead.
        /// </summary>
        private void SetNFlow(int speedIndex, int value, ref int _nFlowX)
        {
            if (_nFlows != null)
            {
                _nFlows[speedIndex] = value;
            }
            else
            {
                _nFlowX = value;
            }
            // Resizes the flow row to match the new count; this call is a no-op while
            // _massFlowRates is null.
            UpdateFlowRates(speedIndex, value);
            // Assigns the backing field rather than NSpeeds, so recounting does not trigger
            // UpdateSpeeds and add or drop other lines.
            _nSpeeds = SpeedCount();
        }

        /// <summary>
        /// Stores a line's speed in _speeds, or in the property's own field while the list is null;
        /// nothing is recounted.
        /// </summary>
        private void SetOmega(int speedIndex, int value, ref int _omegaX)
        {
            if (_speeds != null)
                _speeds[speedIndex] = value;
            else
                _omegaX = value;
        }

        /// <summary>
        /// Writes one flow slot and recounts, but only when both lists exist; otherwise the value
        /// is kept in the property's own field.
        /// </summary>
        private void SetFlowRate(int speedIndex, int flowIndex, Quantity value, ref Quantity _speedXMassFlowY)
        {
            if (_massFlowRates != null && _nFlows != null)
            {
                _massFlowRates[speedIndex][flowIndex] = value;
                // The line's count is rederived from its positive slots, so setting a slot to 0
                // kg/s lowers it. For example, three positive rates with one set to zero leave a
                // count of 2.
                _nFlows[speedIndex] = FlowCount(speedIndex);
                _nSpeeds = SpeedCount();
            }
            else
            {
                _speedXMassFlowY = value;
            }
        }

        #endregion // Hidden Properties
        #endregion // Methods

        #region Journal Hidden Properties

        #region Speed-Up and Flowrate Table (applicable only to Release 160)
        /// <summary>
        /// The R160-prefixed values are plain stored fields; setting them neither touches the
        /// speedline lists nor triggers any recount.
        /// </summary>
        [Spec(Label = "Number of speedlines", Group = "Speedlines", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 0, Max = 10)]
		public int R160_NSpeeds
		{
			get { return _r160_NSpeeds; }
			set { _r160_NSpeeds = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow1
		{
			get { return _r160_NFlow1; }
			set { _r160_NFlow1 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow2
		{
			get { return _r160_NFlow2; }
			set { _r160_NFlow2 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow3
		{
			get { return _r160_NFlow3; }
			set { _r160_NFlow3 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow4
		{
			get { return _r160_NFlow4; }
			set { _r160_NFlow4 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow5
		{
			get { return _r160_NFlow5; }
			set { _r160_NFlow5 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow6
		{
			get { return _r160_NFlow6; }
			set { _r160_NFlow6 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow7
		{
			get { return _r160_NFlow7; }
			set { _r160_NFlow7 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow8
		{
			get { return _r160_NFlow8; }
			set { _r160_NFlow8 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow9
		{
			get { return _r160_NFlow9; }
			set { _r160_NFlow9 = value; }
		}

		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Hidden, Usage = SpecUsage.Active, IsPersistent = true, Min = 2, Max = 10)]
		public int R160_NFlow10
		{
			get { return _r160_NFlow10; }
			set { _r160_NFlow10 = value; }
		}

        #endregion // Speed-Up and Flowrate Table (applicable only to Release 160)

		#region Speed 1
		#region Speed line 1
		/// <summary>
		/// Speed percentage of the first speedline (index 0); the setter goes through SetOmega.
		/// </summary>
		[Spec(Label = "Rotational speed %", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = 100, Min = 1)]
		public int Omega1
		{
			// Reads straight from _speeds, not from _omega1, so the list must exist when this
			// getter runs.
			get { return _speeds[0]; }
			set { SetOmega(0, value, ref _omega1); }
		}

		/// <summary>
		/// Flow count of the first speedline; setting it resizes that line's flow row and recounts
		/// the active speedlines.
		/// </summary>
		[Spec(Label = "Number of flow rates", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
		public int NFlow1
		{
			get { return _nFlows[0]; }
			set { SetNFlow(0, value, ref _nFlow1); }
		}

		/// <summary>
		/// MinFlow1 and MaxFlow1 are plain fields and are not read by any of the table-maintenance
		/// methods.
		/// </summary>
		[Spec(Label = "Minimum flow rate", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "0.54 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity MinFlow1
		{
			get { return _minFlow1; }
			set { _minFlow1 = value; }
		}

		[Spec(Label = "Maximum flow rate", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, Default = "0.66 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity MaxFlow1
		{
			get { return _maxFlow1; }
			set { _maxFlow1 = value; }
		}

		/// <summary>
		/// Slot properties map speedline 1's flow rates by position: Speed1MassFlowN reads and
		/// writes row 0, slot N-1, through SetFlowRate.
		/// </summary>
		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow1
		{
			get { return _massFlowRates[0][0]; }
			set { SetFlowRate(0, 0, value, ref _speed1MassFlow1); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow2
		{
			get { return _massFlowRates[0][1]; }
			set { SetFlowRate(0, 1, value, ref _speed1MassFlow2); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow3
		{
			get { return _massFlowRates[0][2]; }
			set { SetFlowRate(0, 2, value, ref _speed1MassFlow3); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow4
		{
			get { return _massFlowRates[0][3]; }
			set { SetFlowRate(0, 3, value, ref _speed1MassFlow4); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow5
		{
			get { return _massFlowRates[0][4]; }
			set { SetFlowRate(0, 4, value, ref _speed1MassFlow5); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow6
		{
			get { return _massFlowRates[0][5]; }
			set { SetFlowRate(0, 5, value, ref _speed1MassFlow6); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow7
		{
			get { return _massFlowRates[0][6]; }
			set { SetFlowRate(0, 6, value, ref _speed1MassFlow7); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow8
		{
			get { return _massFlowRates[0][7]; }
			set { SetFlowRate(0, 7, value, ref _speed1MassFlow8); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow9
		{
			get { return _massFlowRates[0][8]; }
			set { SetFlowRate(0, 8, value, ref _speed1MassFlow9); }
		}

		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow10
		{
			get { return _massFlowRates[0][9]; }
			set { SetFlowRate(0, 9, value, ref _speed1MassFlow10); }
		}

		/// <summary>
		/// Last exposed slot, at index 10; FlowCount still scans as many slots as MaxFlowrates
		/// allows.
		/// </summary>
		[Spec(Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Active, IsPersistent = true, IsParameterizable = false, Default = "0.0 [kg s^-1]", QuantityName = "Mass Flow", Min = "0.0 [kg s^-1]")]
		public Quantity Speed1MassFlow11
		{
			get { return _massFlowRates[0][10]; }
			set { SetFlowRate(0, 10, value, ref _speed1MassFlow11); }
		}

		#endregion // Speed line 1

        #endregion // Speed 1

        #endregion // Journal Hidden Properties
    }
}
