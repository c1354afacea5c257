/*
 * Defines one slice of a partial data class: the public, spec-attributed inputs that run from the
 * seventh mass-flow slot of speed 7 to the fourth mass-flow slot of speed 10. Each speed has a
 * rotational-speed percentage, a flow-rate count, a minimum and maximum flow, and numbered
 * mass-flow slots. Getters for the percentage, the count and the slots read from the shared arrays
 * _speeds, _nFlows and _massFlowRates, using zero-based positions, so speed N is row N-1 and flow
 * M is column M-1. Their setters pass that position, the new value and a per-property backing
 * field by ref to SetOmega, SetNFlow or SetFlowRate. The minimum and maximum flows use plain
 * backing fields and touch no array. The Spec attributes carry labels, groups, defaults and lower
 * bounds for whatever reads them; the accessors themselves check no range.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.TSBase;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Data class used to represent a TurboSetup setup. It defines the setup hierarchy,
    /// all its setup parameters and their types and validation rules.
    /// </summary>
    public partial class TurboSetup : VistaToolsDataObject
    {
        #region TS 7 Operating Conditions

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.Required, IsPersistent = true,
        QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow7
        {
            // The getter reads the shared jagged array and not _speed7MassFlow7, the field the
            // setter passes by ref. What this property returns is therefore whatever SetFlowRate
            // left in slot [6][6], not the backing field directly.
            get
            {
                // Speed 7 maps to row 6 and mass flow 7 to column 6 because both positions are
                // zero-based: SpeedNMassFlowM reads [N-1][M-1].
                return _massFlowRates[6][6];
            }
            // Every slot setter in this file has the same shape, and only the two positions and
            // the ref field change between properties.
            set
            {
                // The arguments are row, column, incoming value and the backing field by ref, so
                // the helper can update _speed7MassFlow7 in place. The row and column must match
                // the getter's [6][6]; otherwise the value goes to a slot this property never
                // reads back.
                SetFlowRate(6, 6, value, ref _speed7MassFlow7);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow8
        {
            get
            {
                // Traced for Speed7MassFlow8: the row is 7 - 1 = 6 and the column is 8 - 1 = 7.
                return _massFlowRates[6][7];
            }
            set
            {
                // The ref field _speed7MassFlow8 and the position (6, 7) must change together if
                // the property is renumbered. A copy-pasted setter that keeps the old pair would
                // write into its neighbour's slot.
                SetFlowRate(6, 7, value, ref _speed7MassFlow8);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow9
        {
            get
            {
                // Column 8 holds the ninth flow of speed 7.
                return _massFlowRates[6][8];
            }
            set
            {
                // The Spec attribute above declares a minimum of 0.0 kg/s. This accessor passes
                // the value to SetFlowRate unchanged and does no comparison itself.
                SetFlowRate(6, 8, value, ref _speed7MassFlow9);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow10
        {
            get
            {
                // Speed7MassFlow10 is read from row 6, column 9.
                return _massFlowRates[6][9];
            }
            set
            {
                // Like the other slot setters, this one writes to the array only through the
                // helper. Assigning _speed7MassFlow10 directly elsewhere would bypass whatever
                // SetFlowRate does with the row and column.
                SetFlowRate(6, 9, value, ref _speed7MassFlow10);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow11
        {
            get
            {
                // Column 10 is the eleventh of speed 7's flow slots.
                return _massFlowRates[6][10];
            }
            set
            {
                // The positions passed here, (6, 10), are the same numbers the getter uses as
                // [6][10].
                SetFlowRate(6, 10, value, ref _speed7MassFlow11);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed7MassFlow12
        {
            get
            {
                // Row 6, column 11 for the twelfth flow.
                return _massFlowRates[6][11];
            }
            set
            {
                SetFlowRate(6, 11, value, ref _speed7MassFlow12);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed7MassFlow13
        {
            get
            {
                // Slot [6][12] backs Speed7MassFlow13.
                return _massFlowRates[6][12];
            }
            set
            {
                // Each slot setter hands off the value with no local transformation, so unit
                // handling of the Quantity is left to SetFlowRate and the Quantity type.
                SetFlowRate(6, 12, value, ref _speed7MassFlow13);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow14
        {
            get
            {
                // Column 13 is the fourteenth slot.
                return _massFlowRates[6][13];
            }
            set
            {
                SetFlowRate(6, 13, value, ref _speed7MassFlow14);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed7MassFlow15
        {
            get
            {
                // Column 14 is the last slot per speed. Flow numbers 1 to 15 map to columns 0 to
                // 14, which matches the Max of 15 declared on each NFlow property.
                return _massFlowRates[6][14];
            }
            set
            {
                // This is the final slot of speed 7. The next property moves to row 7 and to a new
                // Group string with one more space.
                SetFlowRate(6, 14, value, ref _speed7MassFlow15);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "        ", Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.Required, IsPersistent = true, IsParameterizable = false, Default = 65, Min = 1)]
        public int Omega8
        {
            // The speed percentage is an int rather than a Quantity. Its attribute sets
            // IsParameterizable to false, and the flow properties do not set it.
            get
            {
                // Speed 8 reads index 7 of _speeds. The attribute declares a Default of 65 and a
                // Min of 1, but the value is returned exactly as the array holds it.
                return _speeds[7];
            }
            set
            {
                // SetOmega takes only a speed index, because each speed has one percentage. The
                // ref _omega8 lets the helper keep the backing field in step with _speeds[7].
                SetOmega(7, value, ref _omega8);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Number of flow rates", Group = "        ", Access = SpecAccess.ReadWrite,
         Usage = SpecUsage.Required, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public int NFlow8
        {
            // The count getter reads the shared _nFlows array, not _nFlow8.
            get
            {
                // Index 7 is speed 8. The attribute declares the range 0 to 15 and a default of 0,
                // so by the attribute's default a speed starts with no flow rates.
                return _nFlows[7];
            }
            set
            {
                // SetNFlow receives the speed index and the ref field in the same pattern as
                // SetOmega. No bound from the attribute is enforced in this accessor.
                SetNFlow(7, value, ref _nFlow8);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.33 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow8
        {
            // Unlike the slot and count getters, this one returns the backing field itself, so
            // nothing in the shared arrays mirrors the minimum flow.
            get { return _minFlow8; }
            // Plain assignment with no helper call. This setter accepts any Quantity, including
            // one above MaxFlow8, because the min-below-max relation is not checked here. The
            // defaults are 0.33 and 0.45 kg/s.
            set { _minFlow8 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "        ", Access = SpecAccess.ReadWrite,
           Usage = SpecUsage.Required, IsPersistent = true,
           QuantityName = "Mass Flow", Default = "0.45 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow8
        {
            // The maximum flow is stored only in _maxFlow8 and is read back unchanged.
            get { return _maxFlow8; }
            // Assigning here updates nothing else in this file. Code that depends on the maximum
            // must read MaxFlow8 rather than an array.
            set { _maxFlow8 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow1
        {
            // This is the first slot of speed 8. Its Group string has eight spaces, one more than
            // speed 7's seven, so slots are grouped per speed by that string.
            get
            {
                // Row 7, column 0: flow 1 of speed 8.
                return _massFlowRates[7][0];
            }
            set
            {
                // The position (7, 0) marks the start of speed 8's row. Renumbering speeds
                // requires changing both the row here and the getter's first index.
                SetFlowRate(7, 0, value, ref _speed8MassFlow1);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed8MassFlow2
        {
            get
            {
                // Row 7, column 1.
                return _massFlowRates[7][1];
            }
            set
            {
                // The value and the ref field _speed8MassFlow2 go to the helper together, so the
                // field and the array slot are both reachable from one call.
                SetFlowRate(7, 1, value, ref _speed8MassFlow2);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed8MassFlow3
        {
            get
            {
                // Speed8MassFlow3 reads column 2.
                return _massFlowRates[7][2];
            }
            set
            {
                SetFlowRate(7, 2, value, ref _speed8MassFlow3);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed8MassFlow4
        {
            get
            {
                // Column 3 of row 7.
                return _massFlowRates[7][3];
            }
            set
            {
                SetFlowRate(7, 3, value, ref _speed8MassFlow4);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow5
        {
            get
            {
                // Flow 5 maps to column 4.
                return _massFlowRates[7][4];
            }
            set
            {
                SetFlowRate(7, 4, value, ref _speed8MassFlow5);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow6
        {
            get
            {
                // Row 7, column 5 backs the sixth flow.
                return _massFlowRates[7][5];
            }
            set
            {
                SetFlowRate(7, 5, value, ref _speed8MassFlow6);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow7
        {
            get
            {
                // Traced: speed 8 gives row 7, and flow 7 gives column 6.
                return _massFlowRates[7][6];
            }
            set
            {
                SetFlowRate(7, 6, value, ref _speed8MassFlow7);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow8
        {
            get
            {
                // Speed 8's eighth flow is at [7][7].
                return _massFlowRates[7][7];
            }
            set
            {
                SetFlowRate(7, 7, value, ref _speed8MassFlow8);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow9
        {
            get
            {
                // Column 8 is the ninth slot of this row.
                return _massFlowRates[7][8];
            }
            set
            {
                SetFlowRate(7, 8, value, ref _speed8MassFlow9);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow10
        {
            get
            {
                // Row 7, column 9.
                return _massFlowRates[7][9];
            }
            set
            {
                SetFlowRate(7, 9, value, ref _speed8MassFlow10);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow11
        {
            get
            {
                // Column 10 for flow 11.
                return _massFlowRates[7][10];
            }
            set
            {
                SetFlowRate(7, 10, value, ref _speed8MassFlow11);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed8MassFlow12
        {
            get
            {
                // Column 11 backs Speed8MassFlow12.
                return _massFlowRates[7][11];
            }
            set
            {
                SetFlowRate(7, 11, value, ref _speed8MassFlow12);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed8MassFlow13
        {
            get
            {
                // Row 7, column 12.
                return _massFlowRates[7][12];
            }
            set
            {
                SetFlowRate(7, 12, value, ref _speed8MassFlow13);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow14
        {
            get
            {
                // Column 13 is the fourteenth slot.
                return _massFlowRates[7][13];
            }
            set
            {
                SetFlowRate(7, 13, value, ref _speed8MassFlow14);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "        ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed8MassFlow15
        {
            get
            {
                // Column 14 is the last slot of speed 8.
                return _massFlowRates[7][14];
            }
            set
            {
                // This setter ends speed 8's row. The next properties switch to index 8 and a
                // nine-space Group.
                SetFlowRate(7, 14, value, ref _speed8MassFlow15);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "         ", Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.Required, IsPersistent = true, IsParameterizable = false, Default = 60, Min = 1)]
        public int Omega9
        {
            // Omega9 follows the same read-from-array pattern as Omega8.
            get
            {
                // _speeds[8] is speed 9. The attribute's default of 60 is 5 below speed 8's 65,
                // and speed 10 drops by another 5 to 55.
                return _speeds[8];
            }
            set
            {
                // Index 8 and ref _omega9 must stay paired. Passing another speed's index would
                // change a percentage that a different property reads.
                SetOmega(8, value, ref _omega9);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Number of flow rates", Group = "         ", Access = SpecAccess.ReadWrite,
         Usage = SpecUsage.Required, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public int NFlow9
        {
            get
            {
                // The flow count for speed 9 is at _nFlows[8].
                return _nFlows[8];
            }
            set
            {
                // The helper gets index 8 so that this count and row 8 of the slot array refer to
                // the same speed.
                SetNFlow(8, value, ref _nFlow9);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.3 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow9
        {
            // The minimum flow for speed 9 is held only in _minFlow9.
            get { return _minFlow9; }
            // There is no helper and no check. The attribute defaults are 0.3 kg/s here against
            // 0.42 kg/s for the maximum.
            set { _minFlow9 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "         ", Access = SpecAccess.ReadWrite,
           Usage = SpecUsage.Required, IsPersistent = true,
           QuantityName = "Mass Flow", Default = "0.42 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow9
        {
            // The maximum flow for speed 9 is returned straight from its backing field.
            get { return _maxFlow9; }
            // The defaults step down by 0.03 kg/s per speed for both bounds: maximum 0.45, 0.42,
            // 0.39 and minimum 0.33, 0.3, 0.27 for speeds 8, 9 and 10.
            set { _maxFlow9 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow1
        {
            get
            {
                // Row 8, column 0: the first flow of speed 9.
                return _massFlowRates[8][0];
            }
            set
            {
                // The position (8, 0) opens speed 9's row, which the nine-space Group gathers
                // together.
                SetFlowRate(8, 0, value, ref _speed9MassFlow1);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed9MassFlow2
        {
            get
            {
                // Column 1 of row 8.
                return _massFlowRates[8][1];
            }
            set
            {
                SetFlowRate(8, 1, value, ref _speed9MassFlow2);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed9MassFlow3
        {
            get
            {
                // Row 8, column 2.
                return _massFlowRates[8][2];
            }
            set
            {
                SetFlowRate(8, 2, value, ref _speed9MassFlow3);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed9MassFlow4
        {
            get
            {
                // Column 3 for flow 4.
                return _massFlowRates[8][3];
            }
            set
            {
                SetFlowRate(8, 3, value, ref _speed9MassFlow4);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow5
        {
            get
            {
                // Speed 9's fifth flow is at [8][4].
                return _massFlowRates[8][4];
            }
            set
            {
                SetFlowRate(8, 4, value, ref _speed9MassFlow5);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow6
        {
            get
            {
                // Row 8, column 5.
                return _massFlowRates[8][5];
            }
            set
            {
                SetFlowRate(8, 5, value, ref _speed9MassFlow6);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow7
        {
            get
            {
                // Column 6 is the seventh slot.
                return _massFlowRates[8][6];
            }
            set
            {
                SetFlowRate(8, 6, value, ref _speed9MassFlow7);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow8
        {
            get
            {
                // Traced: speed 9 gives row 8, and flow 8 gives column 7.
                return _massFlowRates[8][7];
            }
            set
            {
                SetFlowRate(8, 7, value, ref _speed9MassFlow8);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow9
        {
            get
            {
                // Row 8, column 8: the ninth flow of speed 9.
                return _massFlowRates[8][8];
            }
            set
            {
                SetFlowRate(8, 8, value, ref _speed9MassFlow9);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow10
        {
            get
            {
                // Column 9 backs Speed9MassFlow10.
                return _massFlowRates[8][9];
            }
            set
            {
                SetFlowRate(8, 9, value, ref _speed9MassFlow10);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow11
        {
            get
            {
                // Row 8, column 10.
                return _massFlowRates[8][10];
            }
            set
            {
                SetFlowRate(8, 10, value, ref _speed9MassFlow11);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed9MassFlow12
        {
            get
            {
                // Column 11 for flow 12.
                return _massFlowRates[8][11];
            }
            set
            {
                SetFlowRate(8, 11, value, ref _speed9MassFlow12);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed9MassFlow13
        {
            get
            {
                // Row 8, column 12.
                return _massFlowRates[8][12];
            }
            set
            {
                SetFlowRate(8, 12, value, ref _speed9MassFlow13);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow14
        {
            get
            {
                // Column 13 is the fourteenth slot.
                return _massFlowRates[8][13];
            }
            set
            {
                SetFlowRate(8, 13, value, ref _speed9MassFlow14);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "         ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed9MassFlow15
        {
            get
            {
                // Column 14 closes speed 9's row at the fifteenth slot.
                return _massFlowRates[8][14];
            }
            set
            {
                // This is the last setter for speed 9. What follows uses index 9 and a ten-space
                // Group.
                SetFlowRate(8, 14, value, ref _speed9MassFlow15);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "          ", Access = SpecAccess.ReadWrite,
        Usage = SpecUsage.Required, IsPersistent = true, IsParameterizable = false, Default = 55, Min = 1)]
        public int Omega10
        {
            // Omega10 reads the shared array in the same way as the other speed getters.
            get
            {
                // Speed 10 is index 9, with an attribute default of 55 and a minimum of 1.
                return _speeds[9];
            }
            set
            {
                // The ref _omega10 is the backing field handed to SetOmega alongside index 9.
                SetOmega(9, value, ref _omega10);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Number of flow rates", Group = "          ", Access = SpecAccess.ReadWrite,
         Usage = SpecUsage.Required, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public int NFlow10
        {
            // The flow count for speed 10 is read from the shared array.
            get
            {
                // Speed 10 maps to _nFlows[9].
                return _nFlows[9];
            }
            set
            {
                // SetNFlow gets index 9. Any range handling beyond the attribute's 0 to 15 is left
                // to the helper.
                SetNFlow(9, value, ref _nFlow10);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "          ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.27 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow10
        {
            // The minimum flow for speed 10 has a default of 0.27 kg/s.
            get { return _minFlow10; }
            // Stored directly, with no comparison to MaxFlow10.
            set { _minFlow10 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.1'
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "          ", Access = SpecAccess.ReadWrite,
           Usage = SpecUsage.Required, IsPersistent = true,
           QuantityName = "Mass Flow", Default = "0.39 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow10
        {
            // The maximum flow for speed 10 has a default of 0.39 kg/s.
            get { return _maxFlow10; }
            // Only _maxFlow10 changes. No array slot is involved.
            set { _maxFlow10 = value; }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]

        public Quantity Speed10MassFlow1
        {
            // This is the first slot of speed 10.
            get
            {
                // Row 9, column 0.
                return _massFlowRates[9][0];
            }
            set
            {
                // The position (9, 0) starts speed 10's row.
                SetFlowRate(9, 0, value, ref _speed10MassFlow1);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow2
        {
            get
            {
                // Column 1 of row 9.
                return _massFlowRates[9][1];
            }
            set
            {
                SetFlowRate(9, 1, value, ref _speed10MassFlow2);
            }
        }

        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow3
        {
            get
            {
                // Row 9, column 2.
                return _massFlowRates[9][2];
            }
            set
            {
                SetFlowRate(9, 2, value, ref _speed10MassFlow3);
            }
        }


        /// <summary>
        /// [TSBase7_00i]'TS 7'-'TSBase_ACC_LABEL_001.12.2'
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.ReadWrite,
            Usage = SpecUsage.Required, IsPersistent = true,
            QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow4
        {
            get
            {
                // Traced: speed 10 gives row 9, and flow 4 gives column 3.
                return _massFlowRates[9][3];
            }
            set
            {
                // The last setter here writes through the helper at (9, 3), matching the getter's
                // [9][3].
                SetFlowRate(9, 3, value, ref _speed10MassFlow4);
            }
        }
        #endregion
    }
}
