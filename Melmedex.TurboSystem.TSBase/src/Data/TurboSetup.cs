/*
 * Stores the inputs and results of one turbo setup data object, which is registered as a data
 * entity and exposes its title as a persistent read-write input spec. The constructor marks the
 * object as not solved, notifies its container, and then builds the collections the rest of the
 * class uses: a fifteen-entry list of per-speedline integers, a fifteen-entry list of flow counts,
 * a fifteen-by-fifteen table of mass flow quantities, a grid of operating-point references sized
 * by add-in constants, and an empty results map. Each speedline's inputs live in their own
 * numbered fields, and the constructor gathers them into those lists. Gas and material property
 * inputs form a separate group at the end.
 */
using Melmedex.Core.Units;
using static Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using static Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.TurboSystem.TSBase.Data;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Data
{
    #region TurboSetup
    [DataEntity("TurboSetupProperties", MemberApplicabilityHandler = typeof(TurboSetupMemberApplicabilityHandler),
    ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Detailed, JournalVariableName = "turboSetupProperties")]
    public partial class TurboSetup : VistaToolsDataObject
    {
        #region Constructors

        /// <summary>
        /// Constructor to create a new Turbo Set-UP data object.
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container containing the data object.</param>
        /// </summary>
        public TurboSetup(string name, DataObjectContainer container) : base(name, container)
        {
            // The state is set before the container is signalled, so any handler that reacts to
            // the update already sees NotSolved. Swapping these two lines would announce the
            // change before the state is set.
            State = ProjectSchematic.State.NotSolved;
            this.Container.SignalUpdated();

            // Collects the fifteen per-speedline integers so they can be reached by index: entry i
            // holds speedline i+1, so _speeds[0] is _omega1 and _speeds[14] is _omega15. Because
            // int is a value type, each entry is the value the field holds at this moment. Later
            // assignments to an _omegaN field do not change the list, and writes to the list do
            // not change the field.
            _speeds = new List<int>()
                {
                    _omega1, _omega2, _omega3, _omega4, _omega5,
                    _omega6, _omega7, _omega8, _omega9, _omega10,
                    _omega11, _omega12, _omega13, _omega14, _omega15
                };

            // Same layout as _speeds: _nFlows[i] is the flow count of speedline i+1, so _nFlows[2]
            // is _nFlow3. As with _speeds, these are int values, so the list and the fields change
            // independently from here on.
            _nFlows = new List<int>()
                {
                    _nFlow1, _nFlow2, _nFlow3, _nFlow4, _nFlow5,
                    _nFlow6, _nFlow7, _nFlow8, _nFlow9, _nFlow10,
                    _nFlow11, _nFlow12, _nFlow13, _nFlow14, _nFlow15
                };


            // Builds a row-per-speedline table of mass flows. _massFlowRates[s][f] is flow point
            // f+1 on speedline s+1. For example, [2][4] is the third row added, fifth entry, which
            // is _speed3MassFlow5.
            _massFlowRates = new List<List<Quantity>>();
            // First row, index 0, gathers the fifteen mass flows of speedline 1 in flow order 1 to
            // 15.
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed1MassFlow1, _speed1MassFlow2, _speed1MassFlow3, _speed1MassFlow4, _speed1MassFlow5,
                _speed1MassFlow6, _speed1MassFlow7, _speed1MassFlow8, _speed1MassFlow9, _speed1MassFlow10,
                _speed1MassFlow11, _speed1MassFlow12, _speed1MassFlow13, _speed1MassFlow14, _speed1MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed2MassFlow1, _speed2MassFlow2, _speed2MassFlow3, _speed2MassFlow4, _speed2MassFlow5,
                _speed2MassFlow6, _speed2MassFlow7, _speed2MassFlow8, _speed2MassFlow9, _speed2MassFlow10,
                _speed2MassFlow11, _speed2MassFlow12, _speed2MassFlow13, _speed2MassFlow14, _speed2MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed3MassFlow1, _speed3MassFlow2, _speed3MassFlow3, _speed3MassFlow4, _speed3MassFlow5,
                _speed3MassFlow6, _speed3MassFlow7, _speed3MassFlow8, _speed3MassFlow9, _speed3MassFlow10,
                _speed3MassFlow11, _speed3MassFlow12, _speed3MassFlow13, _speed3MassFlow14, _speed3MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed4MassFlow1, _speed4MassFlow2, _speed4MassFlow3, _speed4MassFlow4, _speed4MassFlow5,
                _speed4MassFlow6, _speed4MassFlow7, _speed4MassFlow8, _speed4MassFlow9, _speed4MassFlow10,
                _speed4MassFlow11, _speed4MassFlow12, _speed4MassFlow13, _speed4MassFlow14, _speed4MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed5MassFlow1, _speed5MassFlow2, _speed5MassFlow3, _speed5MassFlow4, _speed5MassFlow5,
                _speed5MassFlow6, _speed5MassFlow7, _speed5MassFlow8, _speed5MassFlow9, _speed5MassFlow10,
                _speed5MassFlow11, _speed5MassFlow12, _speed5MassFlow13, _speed5MassFlow14, _speed5MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed6MassFlow1, _speed6MassFlow2, _speed6MassFlow3, _speed6MassFlow4, _speed6MassFlow5,
                _speed6MassFlow6, _speed6MassFlow7, _speed6MassFlow8, _speed6MassFlow9, _speed6MassFlow10,
                _speed6MassFlow11, _speed6MassFlow12, _speed6MassFlow13, _speed6MassFlow14, _speed6MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed7MassFlow1, _speed7MassFlow2, _speed7MassFlow3, _speed7MassFlow4, _speed7MassFlow5,
                _speed7MassFlow6, _speed7MassFlow7, _speed7MassFlow8, _speed7MassFlow9, _speed7MassFlow10,
                _speed7MassFlow11, _speed7MassFlow12, _speed7MassFlow13, _speed7MassFlow14, _speed7MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed8MassFlow1, _speed8MassFlow2, _speed8MassFlow3, _speed8MassFlow4, _speed8MassFlow5,
                _speed8MassFlow6, _speed8MassFlow7, _speed8MassFlow8, _speed8MassFlow9, _speed8MassFlow10,
                _speed8MassFlow11, _speed8MassFlow12, _speed8MassFlow13, _speed8MassFlow14, _speed8MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed9MassFlow1, _speed9MassFlow2, _speed9MassFlow3, _speed9MassFlow4, _speed9MassFlow5,
                _speed9MassFlow6, _speed9MassFlow7, _speed9MassFlow8, _speed9MassFlow9, _speed9MassFlow10,
                _speed9MassFlow11, _speed9MassFlow12, _speed9MassFlow13, _speed9MassFlow14, _speed9MassFlow15
            });
            // Row index 9 holds speedline 10. Every row added here has exactly fifteen entries, so
            // column indices 0 to 14 are valid in each row.
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed10MassFlow1, _speed10MassFlow2, _speed10MassFlow3, _speed10MassFlow4, _speed10MassFlow5,
                _speed10MassFlow6, _speed10MassFlow7, _speed10MassFlow8, _speed10MassFlow9, _speed10MassFlow10,
                _speed10MassFlow11, _speed10MassFlow12, _speed10MassFlow13, _speed10MassFlow14, _speed10MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed11MassFlow1, _speed11MassFlow2, _speed11MassFlow3, _speed11MassFlow4, _speed11MassFlow5,
                _speed11MassFlow6, _speed11MassFlow7, _speed11MassFlow8, _speed11MassFlow9, _speed11MassFlow10,
                _speed11MassFlow11, _speed11MassFlow12, _speed11MassFlow13, _speed11MassFlow14, _speed11MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed12MassFlow1, _speed12MassFlow2, _speed12MassFlow3, _speed12MassFlow4, _speed12MassFlow5,
                _speed12MassFlow6, _speed12MassFlow7, _speed12MassFlow8, _speed12MassFlow9, _speed12MassFlow10,
                _speed12MassFlow11, _speed12MassFlow12, _speed12MassFlow13, _speed12MassFlow14, _speed12MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed13MassFlow1, _speed13MassFlow2, _speed13MassFlow3, _speed13MassFlow4, _speed13MassFlow5,
                _speed13MassFlow6, _speed13MassFlow7, _speed13MassFlow8, _speed13MassFlow9, _speed13MassFlow10,
                _speed13MassFlow11, _speed13MassFlow12, _speed13MassFlow13, _speed13MassFlow14, _speed13MassFlow15
            });
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed14MassFlow1, _speed14MassFlow2, _speed14MassFlow3, _speed14MassFlow4, _speed14MassFlow5,
                _speed14MassFlow6, _speed14MassFlow7, _speed14MassFlow8, _speed14MassFlow9, _speed14MassFlow10,
                _speed14MassFlow11, _speed14MassFlow12, _speed14MassFlow13, _speed14MassFlow14, _speed14MassFlow15
            });
            // Fifteenth and last row, index 14. With this row the table is fifteen by fifteen,
            // matching the fifteen entries of _speeds and _nFlows.
            _massFlowRates.Add(new List<Quantity>()
            {
                _speed15MassFlow1, _speed15MassFlow2, _speed15MassFlow3, _speed15MassFlow4, _speed15MassFlow5,
                _speed15MassFlow6, _speed15MassFlow7, _speed15MassFlow8, _speed15MassFlow9, _speed15MassFlow10,
                _speed15MassFlow11, _speed15MassFlow12, _speed15MassFlow13, _speed15MassFlow14, _speed15MassFlow15
            });


            // The operating-point grid takes its size from the add-in constants rather than from
            // the fixed fifteen-by-fifteen layout above. Code that indexes this grid and
            // _massFlowRates with the same speedline and flow pair depends on those constants not
            // exceeding fifteen.
            _operatingPts = new List<List<DataReference>>();
            // The outer loop creates one row per speedline slot, and the inner loop fills that row
            // with one slot per flow rate.
            for (int i = 0; i < TSBaseAddin.TurboSetupMaxSpeedlines; i++)
            {
                List<DataReference> dre = new List<DataReference>();
                for (int j = 0; j < TSBaseAddin.TurboSetupMaxFlowrates; j++)
                {
                    // Null marks a slot that has no operating-point reference yet. Readers of
                    // _operatingPts must check for null before using an entry.
                    dre.Add(null);
                }
                // A new list is made for each row, so the rows never share storage. Writing a
                // reference into one speedline's row leaves the other rows untouched.
                _operatingPts.Add(dre);
            }

            // The results map starts empty. Entries are added per key reference, each holding two
            // nested list levels whose innermost elements map references to quantities.
            _results = new Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>();

            // Default field names used for the x and y selections. They are plain strings, so they
            // must match the names of the fields they refer to exactly.
            _xField = "massflow";
            _yField = "Stage 1 Total Pressure Ratio";

        }


        #endregion

        #region Specs

        /// <summary>
        /// Marks the title as a persistent, read-write input in the General group at Essential
        /// exposure. The accessors only pass the value through to _turboSetupTitle with no checks,
        /// so null or empty titles are stored exactly as given.
        /// </summary>
        [Spec(Usage = SpecUsage.Input, Group = "General", Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Essential, IsPersistent = true)]
        public string TurboSetupTitle
        {
            get { return _turboSetupTitle; }
            set { _turboSetupTitle = value; }
        }
        


        #endregion


        #region Member Data

        /// <summary>
        /// Backing field for TurboSetupTitle. It is the only field in this group with a
        /// spec-exposed accessor.
        /// </summary>
        string _turboSetupTitle;
        /// <summary>
        /// _siUnits and _imperialUnits are separate booleans. Nothing here keeps them from both
        /// being true or both being false.
        /// </summary>
        bool _siUnits;
        bool _imperialUnits;
        /// <summary>
        /// General configuration inputs that use enum types from the setup and common type sets:
        /// component layout, tip configuration, tip clearance use and rotation direction.
        /// </summary>
        ComponentConfigType _componentConfig;
        ImpellerType _tipConfig;
        bool _useTipClearance;
        RotationType _rotationalDirection;
        /// <summary>
        /// Integer node count alongside scalar flow conditions: stagnation temperature and
        /// pressure, an angle quantity, a preswirl option, speed and mass flow.
        /// </summary>
        int _meshNodeCount;
        Quantity _stagTemp;
        Quantity _stagPressure;
        Quantity _alpha3;
        PreswirlType _preswirl;
        /// <summary>
        /// Single-value speed and mass flow quantities, separate from the per-speedline tables
        /// built in the constructor.
        /// </summary>
        Quantity _omega;
        Quantity _massFlow;

        /// <summary>
        /// References for a base speed parameter and a base duty point, which are kept apart from
        /// the per-speedline operating-point grid.
        /// </summary>
        private DataReference _baseSpeedParam;
        private DataReference _baseDutyPoint;

        /// <summary>
        /// Maps a reference to two levels of lists whose innermost elements map references to
        /// quantities. The constructor creates this map empty.
        /// </summary>
        private Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>
            _results;

        /// <summary>
        /// Unlike _results, this map is not created by the constructor, so code that reads it has
        /// to allow for it not existing yet.
        /// </summary>
        private Dictionary<DataReference, Dictionary<DataReference, Quantity>>
            _baseDutyResults;

        /// <summary>
        /// Field-name selections whose defaults are set at the end of the constructor.
        /// </summary>
        private string _xField;
        private string _yField;
        /// <summary>
        /// Flag controlling whether out-of-date entries are included. It has no initializer here,
        /// so it starts false.
        /// </summary>
        private bool _includeOutOfDate;

        /// <summary>
        /// References to a speed parameter, a mass parameter and a maximum-iteration parameter.
        /// </summary>
        private DataReference _speedParam;
        private DataReference _massParam;
        private DataReference _maxIterParam;

        /// <summary>
        /// A speedline count stored separately from the lists. _speeds, _nFlows and _massFlowRates
        /// always hold fifteen entries, so this value, not the list lengths, has to be used to know
        /// how many entries are in use.
        /// </summary>
        private int _nSpeeds;

        /// <summary>
        /// Aggregate views built by the constructor from the numbered fields below. The outer index
        /// is the speedline and the inner index is the flow point.
        /// </summary>
        private List<List<Quantity>> _massFlowRates;
        private List<List<DataReference>> _operatingPts;
        private List<int> _speeds;
        private List<int> _nFlows;

        /// <summary>
        /// A speed count and ten flow counts under the _r160_ prefix. This set has ten flow counts,
        /// while the numbered per-speedline blocks below have fifteen.
        /// </summary>
        private int _r160_NSpeeds;
        private int _r160_NFlow1;
        private int _r160_NFlow2;
        private int _r160_NFlow3;
        private int _r160_NFlow4;
        private int _r160_NFlow5;
        private int _r160_NFlow6;
        private int _r160_NFlow7;
        private int _r160_NFlow8;
        private int _r160_NFlow9;
        private int _r160_NFlow10;

        /// <summary>
        /// Speedline 1 block. Each of the fifteen blocks has the same layout: an integer gathered
        /// into _speeds, a flow count gathered into _nFlows, minimum and maximum flow quantities,
        /// and fifteen mass flows gathered into one row of _massFlowRates.
        /// </summary>
        private int _omega1;
        private int _nFlow1;
        /// <summary>
        /// The minimum and maximum flow fields are not gathered into any list by the constructor,
        /// so they are reached only through their own names.
        /// </summary>
        private Quantity _minFlow1;
        private Quantity _maxFlow1;
        /// <summary>
        /// These fifteen fields become row 0 of _massFlowRates, in flow order 1 to 15.
        /// </summary>
        private Quantity _speed1MassFlow1;
        private Quantity _speed1MassFlow2;
        private Quantity _speed1MassFlow3;
        private Quantity _speed1MassFlow4;
        private Quantity _speed1MassFlow5;
        private Quantity _speed1MassFlow6;
        private Quantity _speed1MassFlow7;
        private Quantity _speed1MassFlow8;
        private Quantity _speed1MassFlow9;
        private Quantity _speed1MassFlow10;
        private Quantity _speed1MassFlow11;
        private Quantity _speed1MassFlow12;
        private Quantity _speed1MassFlow13;
        private Quantity _speed1MassFlow14;
        private Quantity _speed1MassFlow15;

        /// <summary>
        /// Speedline 2 block, read into index 1 of _speeds and _nFlows and row 1 of _massFlowRates.
        /// </summary>
        private int _omega2;
        private int _nFlow2;
        private Quantity _minFlow2;
        private Quantity _maxFlow2;
        private Quantity _speed2MassFlow1;
        private Quantity _speed2MassFlow2;
        private Quantity _speed2MassFlow3;
        private Quantity _speed2MassFlow4;
        private Quantity _speed2MassFlow5;
        private Quantity _speed2MassFlow6;
        private Quantity _speed2MassFlow7;
        private Quantity _speed2MassFlow8;
        private Quantity _speed2MassFlow9;
        private Quantity _speed2MassFlow10;
        private Quantity _speed2MassFlow11;
        private Quantity _speed2MassFlow12;
        private Quantity _speed2MassFlow13;
        private Quantity _speed2MassFlow14;
        private Quantity _speed2MassFlow15;

        private int _omega3;
        private int _nFlow3;
        private Quantity _minFlow3;
        private Quantity _maxFlow3;
        private Quantity _speed3MassFlow1;
        private Quantity _speed3MassFlow2;
        private Quantity _speed3MassFlow3;
        private Quantity _speed3MassFlow4;
        private Quantity _speed3MassFlow5;
        private Quantity _speed3MassFlow6;
        private Quantity _speed3MassFlow7;
        private Quantity _speed3MassFlow8;
        private Quantity _speed3MassFlow9;
        private Quantity _speed3MassFlow10;
        private Quantity _speed3MassFlow11;
        private Quantity _speed3MassFlow12;
        private Quantity _speed3MassFlow13;
        private Quantity _speed3MassFlow14;
        private Quantity _speed3MassFlow15;

        /// <summary>
        /// Speedline 4 block, read into index 3 of _speeds and _nFlows and row 3 of _massFlowRates.
        /// </summary>
        private int _omega4;
        private int _nFlow4;
        private Quantity _minFlow4;
        private Quantity _maxFlow4;
        private Quantity _speed4MassFlow1;
        private Quantity _speed4MassFlow2;
        private Quantity _speed4MassFlow3;
        private Quantity _speed4MassFlow4;
        private Quantity _speed4MassFlow5;
        private Quantity _speed4MassFlow6;
        private Quantity _speed4MassFlow7;
        private Quantity _speed4MassFlow8;
        private Quantity _speed4MassFlow9;
        private Quantity _speed4MassFlow10;
        private Quantity _speed4MassFlow11;
        private Quantity _speed4MassFlow12;
        private Quantity _speed4MassFlow13;
        private Quantity _speed4MassFlow14;
        private Quantity _speed4MassFlow15;

        private int _omega5;
        private int _nFlow5;
        private Quantity _minFlow5;
        private Quantity _maxFlow5;
        private Quantity _speed5MassFlow1;
        private Quantity _speed5MassFlow2;
        private Quantity _speed5MassFlow3;
        private Quantity _speed5MassFlow4;
        private Quantity _speed5MassFlow5;
        private Quantity _speed5MassFlow6;
        private Quantity _speed5MassFlow7;
        private Quantity _speed5MassFlow8;
        private Quantity _speed5MassFlow9;
        private Quantity _speed5MassFlow10;
        private Quantity _speed5MassFlow11;
        private Quantity _speed5MassFlow12;
        private Quantity _speed5MassFlow13;
        private Quantity _speed5MassFlow14;
        private Quantity _speed5MassFlow15;

        private int _omega6;
        private int _nFlow6;
        private Quantity _minFlow6;
        private Quantity _maxFlow6;
        private Quantity _speed6MassFlow1;
        private Quantity _speed6MassFlow2;
        private Quantity _speed6MassFlow3;
        private Quantity _speed6MassFlow4;
        private Quantity _speed6MassFlow5;
        private Quantity _speed6MassFlow6;
        private Quantity _speed6MassFlow7;
        private Quantity _speed6MassFlow8;
        private Quantity _speed6MassFlow9;
        private Quantity _speed6MassFlow10;
        private Quantity _speed6MassFlow11;
        private Quantity _speed6MassFlow12;
        private Quantity _speed6MassFlow13;
        private Quantity _speed6MassFlow14;
        private Quantity _speed6MassFlow15;

        /// <summary>
        /// Speedline 7 block, read into index 6 of each per-speedline collection.
        /// </summary>
        private int _omega7;
        private int _nFlow7;
        private Quantity _minFlow7;
        private Quantity _maxFlow7;
        private Quantity _speed7MassFlow1;
        private Quantity _speed7MassFlow2;
        private Quantity _speed7MassFlow3;
        private Quantity _speed7MassFlow4;
        private Quantity _speed7MassFlow5;
        private Quantity _speed7MassFlow6;
        private Quantity _speed7MassFlow7;
        private Quantity _speed7MassFlow8;
        private Quantity _speed7MassFlow9;
        private Quantity _speed7MassFlow10;
        private Quantity _speed7MassFlow11;
        private Quantity _speed7MassFlow12;
        private Quantity _speed7MassFlow13;
        private Quantity _speed7MassFlow14;
        private Quantity _speed7MassFlow15;

        private int _omega8;
        private int _nFlow8;
        private Quantity _minFlow8;
        private Quantity _maxFlow8;
        private Quantity _speed8MassFlow1;
        private Quantity _speed8MassFlow2;
        private Quantity _speed8MassFlow3;
        private Quantity _speed8MassFlow4;
        private Quantity _speed8MassFlow5;
        private Quantity _speed8MassFlow6;
        private Quantity _speed8MassFlow7;
        private Quantity _speed8MassFlow8;
        private Quantity _speed8MassFlow9;
        private Quantity _speed8MassFlow10;
        private Quantity _speed8MassFlow11;
        private Quantity _speed8MassFlow12;
        private Quantity _speed8MassFlow13;
        private Quantity _speed8MassFlow14;
        private Quantity _speed8MassFlow15;

        private int _omega9;
        private int _nFlow9;
        private Quantity _minFlow9;
        private Quantity _maxFlow9;
        private Quantity _speed9MassFlow1;
        private Quantity _speed9MassFlow2;
        private Quantity _speed9MassFlow3;
        private Quantity _speed9MassFlow4;
        private Quantity _speed9MassFlow5;
        private Quantity _speed9MassFlow6;
        private Quantity _speed9MassFlow7;
        private Quantity _speed9MassFlow8;
        private Quantity _speed9MassFlow9;
        private Quantity _speed9MassFlow10;
        private Quantity _speed9MassFlow11;
        private Quantity _speed9MassFlow12;
        private Quantity _speed9MassFlow13;
        private Quantity _speed9MassFlow14;
        private Quantity _speed9MassFlow15;

        /// <summary>
        /// Speedline 10 block, the last one with a matching _r160_NFlow field above. Blocks 11 to
        /// 15 have no _r160_ counterpart.
        /// </summary>
        private int _omega10;
        private int _nFlow10;
        private Quantity _minFlow10;
        private Quantity _maxFlow10;
        private Quantity _speed10MassFlow1;
        private Quantity _speed10MassFlow2;
        private Quantity _speed10MassFlow3;
        private Quantity _speed10MassFlow4;
        private Quantity _speed10MassFlow5;
        private Quantity _speed10MassFlow6;
        private Quantity _speed10MassFlow7;
        private Quantity _speed10MassFlow8;
        private Quantity _speed10MassFlow9;
        private Quantity _speed10MassFlow10;
        private Quantity _speed10MassFlow11;
        private Quantity _speed10MassFlow12;
        private Quantity _speed10MassFlow13;
        private Quantity _speed10MassFlow14;
        private Quantity _speed10MassFlow15;

        private int _omega11;
        private int _nFlow11;
        private Quantity _minFlow11;
        private Quantity _maxFlow11;
        private Quantity _speed11MassFlow1;
        private Quantity _speed11MassFlow2;
        private Quantity _speed11MassFlow3;
        private Quantity _speed11MassFlow4;
        private Quantity _speed11MassFlow5;
        private Quantity _speed11MassFlow6;
        private Quantity _speed11MassFlow7;
        private Quantity _speed11MassFlow8;
        private Quantity _speed11MassFlow9;
        private Quantity _speed11MassFlow10;
        private Quantity _speed11MassFlow11;
        private Quantity _speed11MassFlow12;
        private Quantity _speed11MassFlow13;
        private Quantity _speed11MassFlow14;
        private Quantity _speed11MassFlow15;

        private int _omega12;
        private int _nFlow12;
        private Quantity _minFlow12;
        private Quantity _maxFlow12;
        private Quantity _speed12MassFlow1;
        private Quantity _speed12MassFlow2;
        private Quantity _speed12MassFlow3;
        private Quantity _speed12MassFlow4;
        private Quantity _speed12MassFlow5;
        private Quantity _speed12MassFlow6;
        private Quantity _speed12MassFlow7;
        private Quantity _speed12MassFlow8;
        private Quantity _speed12MassFlow9;
        private Quantity _speed12MassFlow10;
        private Quantity _speed12MassFlow11;
        private Quantity _speed12MassFlow12;
        private Quantity _speed12MassFlow13;
        private Quantity _speed12MassFlow14;
        private Quantity _speed12MassFlow15;

        /// <summary>
        /// Speedline 13 block, read into index 12 of each per-speedline collection.
        /// </summary>
        private int _omega13;
        private int _nFlow13;
        private Quantity _minFlow13;
        private Quantity _maxFlow13;
        private Quantity _speed13MassFlow1;
        private Quantity _speed13MassFlow2;
        private Quantity _speed13MassFlow3;
        private Quantity _speed13MassFlow4;
        private Quantity _speed13MassFlow5;
        private Quantity _speed13MassFlow6;
        private Quantity _speed13MassFlow7;
        private Quantity _speed13MassFlow8;
        private Quantity _speed13MassFlow9;
        private Quantity _speed13MassFlow10;
        private Quantity _speed13MassFlow11;
        private Quantity _speed13MassFlow12;
        private Quantity _speed13MassFlow13;
        private Quantity _speed13MassFlow14;
        private Quantity _speed13MassFlow15;

        private int _omega14;
        private int _nFlow14;
        private Quantity _minFlow14;
        private Quantity _maxFlow14;
        private Quantity _speed14MassFlow1;
        private Quantity _speed14MassFlow2;
        private Quantity _speed14MassFlow3;
        private Quantity _speed14MassFlow4;
        private Quantity _speed14MassFlow5;
        private Quantity _speed14MassFlow6;
        private Quantity _speed14MassFlow7;
        private Quantity _speed14MassFlow8;
        private Quantity _speed14MassFlow9;
        private Quantity _speed14MassFlow10;
        private Quantity _speed14MassFlow11;
        private Quantity _speed14MassFlow12;
        private Quantity _speed14MassFlow13;
        private Quantity _speed14MassFlow14;
        private Quantity _speed14MassFlow15;

        /// <summary>
        /// Speedline 15 block, read into the last index, 14, of _speeds, _nFlows and
        /// _massFlowRates.
        /// </summary>
        private int _omega15;
        private int _nFlow15;
        private Quantity _minFlow15;
        private Quantity _maxFlow15;
        private Quantity _speed15MassFlow1;
        private Quantity _speed15MassFlow2;
        private Quantity _speed15MassFlow3;
        private Quantity _speed15MassFlow4;
        private Quantity _speed15MassFlow5;
        private Quantity _speed15MassFlow6;
        private Quantity _speed15MassFlow7;
        private Quantity _speed15MassFlow8;
        private Quantity _speed15MassFlow9;
        private Quantity _speed15MassFlow10;
        private Quantity _speed15MassFlow11;
        private Quantity _speed15MassFlow12;
        private Quantity _speed15MassFlow13;
        private Quantity _speed15MassFlow14;
        private Quantity _speed15MassFlow15;

        /// <summary>
        /// Gas and material property inputs: model and material selection options, followed by the
        /// values they draw on.
        /// </summary>
        private GasModelType _gasModel;
        private MaterialPropsType _materialPropsOption;
        private MaterialNamesList _materialNameSelection;
        /// <summary>
        /// User-supplied gas constant, heat capacity ratio and viscosity. The ratio is a float,
        /// while the other two are quantities with units.
        /// </summary>
        private Quantity _rUser;
        private float _gammaUser;
        private Quantity _muUser;
        /// <summary>
        /// Critical pressure, temperature and volume as quantities with units, followed by a
        /// unitless acentric factor.
        /// </summary>
        private Quantity _criticalPressure;
        private Quantity _criticalTemp;
        private Quantity _criticalVol;
        private float _acentric;
        /// <summary>
        /// Bounds of the range for the cp coefficients. These bounds are float while the five
        /// coefficients are double, so arithmetic that combines them is carried out in double.
        /// </summary>
        private float _cpAmin;
        private float _cpAmax;
        /// <summary>
        /// Five coefficients, A0 through A4, for the cp property.
        /// </summary>
        private double _cpA0;
        private double _cpA1;
        private double _cpA2;
        private double _cpA3;
        private double _cpA4;

        #endregion
    }

    #endregion

}
