/*
 * Exposes the operating data for speeds ten to thirteen of a turbo setup as hidden, persisted
 * output specs: a rotational-speed percentage, a flow-rate count, a minimum and maximum flow, and
 * numbered mass-flow slots. The Omega, NFlow and SpeedNMassFlowK getters read shared indexed
 * storage (_speeds, _nFlows and the jagged _massFlowRates). Their indices are zero-based, one less
 * than the numbers in the property name. Their setters pass that index, the value and a ref to a
 * dedicated backing field to SetOmega, SetNFlow or SetFlowRate. MinFlow and MaxFlow skip that
 * storage and read and write their own fields directly.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;
//----------------------------------------------------------------------------//

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class TurboSetup : VistaToolsDataObject 
    {
        #region Operating Speed 10

        /// <summary>
        /// Every mass-flow slot in this file carries this same spec: hidden, output, persisted,
        /// measured as Mass Flow, defaulting to 0.0 kg/s with a declared floor of 0.0 kg/s. Only
        /// the index pair and the backing field in the accessors tell one slot from another.
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow5
        {
            // Speed 10, flow 5 maps to row 9, column 4, because both numbers in the name drop by
            // one. The same minus-one rule gives every slot in this file its indices.
            get { return _massFlowRates[9][4]; }
            // The getter reads _massFlowRates, not _speed10MassFlow5. A value set here is read
            // back only through what SetFlowRate does with row 9, column 4. Keep the index pair in
            // the getter and the setter identical when editing.
            set { SetFlowRate(9, 4, value, ref _speed10MassFlow5); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow6
        {
            // Flow 6 of speed 10 is column 5. An index that drifted from the name would make this
            // property read another slot's value while writing its own.
            get { return _massFlowRates[9][5]; }
            // The ref argument is this slot's own field, _speed10MassFlow6. A setter copied from a
            // neighbour without renaming it would send two properties' writes into one backing
            // field.
            set { SetFlowRate(9, 5, value, ref _speed10MassFlow6); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow7
        {
            // Column 6 for flow 7; the row stays fixed at 9 for every speed-10 slot.
            get { return _massFlowRates[9][6]; }
            set { SetFlowRate(9, 6, value, ref _speed10MassFlow7); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow8
        {
            get { return _massFlowRates[9][7]; }
            // SetFlowRate gets the same (9, 7) pair that the getter indexes with, plus
            // _speed10MassFlow8 by ref.
            set { SetFlowRate(9, 7, value, ref _speed10MassFlow8); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow9
        {
            // Flow 9 of speed 10 reads column 8 of row 9.
            get { return _massFlowRates[9][8]; }
            set { SetFlowRate(9, 8, value, ref _speed10MassFlow9); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow10
        {
            // Row and column are both 9 here, since speed 10 minus one and flow 10 minus one
            // coincide. This makes it an easy spot to check the mapping.
            get { return _massFlowRates[9][9]; }
            set { SetFlowRate(9, 9, value, ref _speed10MassFlow10); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow11
        {
            // From flow 11 onward the column index is larger than the row index for speed 10.
            // Speed10MassFlow11 reads column 10.
            get { return _massFlowRates[9][10]; }
            set { SetFlowRate(9, 10, value, ref _speed10MassFlow11); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow12
        {
            // Flow 12 reads column 11 of row 9.
            get { return _massFlowRates[9][11]; }
            set { SetFlowRate(9, 11, value, ref _speed10MassFlow12); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow13
        {
            get { return _massFlowRates[9][12]; }
            // Setter for flow 13 of speed 10: index pair (9, 12), backing field
            // _speed10MassFlow13.
            set { SetFlowRate(9, 12, value, ref _speed10MassFlow13); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow14
        {
            // Flow 14 reads column 13.
            get { return _massFlowRates[9][13]; }
            set { SetFlowRate(9, 13, value, ref _speed10MassFlow14); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed10MassFlow15
        {
            // Column 14 is the highest used for any speed. Row 9's inner array must therefore hold
            // at least fifteen entries, or reading Speed10MassFlow15 throws
            // IndexOutOfRangeException.
            get { return _massFlowRates[9][14]; }
            set { SetFlowRate(9, 14, value, ref _speed10MassFlow15); }
        }
        #endregion // ROW10

        #region ROW11
        /// <summary>
        /// The percentage of normal operating speed for this row
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, IsParameterizable = false, Default = 50, Min = 1)]
        public Int32 Omega11
        {
            // Speed 11 lives at index 10 of _speeds. Omega13 reads index 12, so _speeds needs at
            // least thirteen entries for the properties in this file.
            get { return _speeds[10]; }
            // SetOmega receives the index, the new percentage and _omega11 by ref. The spec
            // declares a default of 50 and a lower bound of 1, and unlike the flow specs it is
            // marked not parameterizable.
            set { SetOmega(10, value, ref _omega11); }
        }

        /// <summary>
        /// The number of flow rates
        /// </summary>

        [Spec(Label = "Number of flow rates", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public Int32 NFlow11
        {
            // _nFlows[10] holds the flow-rate count for speed 11. Its spec bounds it to 0 through
            // 15, which matches the fifteen Speed11MassFlow slots below, and its default is 0.
            get { return _nFlows[10]; }
            // SetNFlow follows the same index, value and ref pattern as SetOmega and SetFlowRate,
            // with index 10 standing for speed 11.
            set { SetNFlow(10, value, ref _nFlow11); }
        }


        /// <summary>
        /// The minimum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.24 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow11
        {
            // MinFlow11 reads its own field rather than a shared array, so no index mapping is
            // involved. Its spec default is 0.24 kg/s.
            get { return _minFlow11; }
            // The value is stored as given. The only bound stated in this file is the spec's
            // declared floor of 0.0 kg/s.
            set { _minFlow11 = value; }
        }

        /// <summary>
        /// The maximum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.36 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow11
        {
            // The spec default is 0.36 kg/s. With MinFlow11's default of 0.24, the default band
            // for speed 11 is 0.36 − 0.24 = 0.12 kg/s wide.
            get { return _maxFlow11; }
            set { _maxFlow11 = value; }
        }
        #endregion

        /// <summary>
        /// Speed 11's first mass-flow slot is row 10, column 0. It is the same index 10 that
        /// Omega11 and NFlow11 use in _speeds and _nFlows.
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow1
        {
            get { return _massFlowRates[10][0]; }
            // Index pair (10, 0) and field _speed11MassFlow1 go to SetFlowRate together.
            set { SetFlowRate(10, 0, value, ref _speed11MassFlow1); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow2
        {
            get { return _massFlowRates[10][1]; }
            set { SetFlowRate(10, 1, value, ref _speed11MassFlow2); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow3
        {
            // Flow 3 of speed 11 reads column 2.
            get { return _massFlowRates[10][2]; }
            set { SetFlowRate(10, 2, value, ref _speed11MassFlow3); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow4
        {
            get { return _massFlowRates[10][3]; }
            set { SetFlowRate(10, 3, value, ref _speed11MassFlow4); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow5
        {
            // Column 4 is flow 5 of speed 11, just as Speed10MassFlow5 used column 4 of row 9.
            // Only the row differs between speeds.
            get { return _massFlowRates[10][4]; }
            set { SetFlowRate(10, 4, value, ref _speed11MassFlow5); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow6
        {
            get { return _massFlowRates[10][5]; }
            set { SetFlowRate(10, 5, value, ref _speed11MassFlow6); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow7
        {
            // Flow 7 reads column 6 of row 10.
            get { return _massFlowRates[10][6]; }
            set { SetFlowRate(10, 6, value, ref _speed11MassFlow7); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow8
        {
            get { return _massFlowRates[10][7]; }
            set { SetFlowRate(10, 7, value, ref _speed11MassFlow8); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow9
        {
            get { return _massFlowRates[10][8]; }
            set { SetFlowRate(10, 8, value, ref _speed11MassFlow9); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow10
        {
            // Flow 10 of speed 11 reads column 9. The row stays 10 for every speed-11 slot.
            get { return _massFlowRates[10][9]; }
            set { SetFlowRate(10, 9, value, ref _speed11MassFlow10); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow11
        {
            get { return _massFlowRates[10][10]; }
            set { SetFlowRate(10, 10, value, ref _speed11MassFlow11); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow12
        {
            get { return _massFlowRates[10][11]; }
            // Setter for flow 12: index pair (10, 11), backing field _speed11MassFlow12.
            set { SetFlowRate(10, 11, value, ref _speed11MassFlow12); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow13
        {
            get { return _massFlowRates[10][12]; }
            set { SetFlowRate(10, 12, value, ref _speed11MassFlow13); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow14
        {
            // Flow 14 reads column 13 of row 10.
            get { return _massFlowRates[10][13]; }
            set { SetFlowRate(10, 13, value, ref _speed11MassFlow14); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed11MassFlow15
        {
            // Column 14 is the last one used for speed 11. NFlow11's declared maximum of 15 equals
            // this column plus one.
            get { return _massFlowRates[10][14]; }
            set { SetFlowRate(10, 14, value, ref _speed11MassFlow15); }
        }

        #region ROW12
        /// <summary>
        /// The percentage of normal operating speed for this row
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, IsParameterizable = false, Default = 45, Min = 1)]
        public Int32 Omega12
        {
            // Speed 12 is index 11 of _speeds. The spec default of 45 is five below Omega11's 50,
            // and the declared minimum is again 1.
            get { return _speeds[11]; }
            set { SetOmega(11, value, ref _omega12); }
        }

        /// <summary>
        /// The number of flow rates
        /// </summary>

        [Spec(Label = "Number of flow rates", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public Int32 NFlow12
        {
            // _nFlows[11] holds speed 12's flow count, bounded 0 to 15 by its spec with a default
            // of 0.
            get { return _nFlows[11]; }
            set { SetNFlow(11, value, ref _nFlow12); }
        }


        /// <summary>
        /// The minimum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.21 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow12
        {
            // Plain field read, like MinFlow11. The default of 0.21 kg/s is 0.03 below MinFlow11's
            // 0.24.
            get { return _minFlow12; }
            set { _minFlow12 = value; }
        }

        /// <summary>
        /// The maximum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.33 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow12
        {
            // The default of 0.33 kg/s keeps the same 0.12 kg/s gap over MinFlow12's default of
            // 0.21.
            get { return _maxFlow12; }
            set { _maxFlow12 = value; }
        }
        #endregion

        /// <summary>
        /// Speed 12's slots start at row 11, column 0 and run to column 14, following the same
        /// minus-one mapping.
        /// </summary>
        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow1
        {
            get { return _massFlowRates[11][0]; }
            // SetFlowRate gets (11, 0) with _speed12MassFlow1 by ref.
            set { SetFlowRate(11, 0, value, ref _speed12MassFlow1); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow2
        {
            get { return _massFlowRates[11][1]; }
            set { SetFlowRate(11, 1, value, ref _speed12MassFlow2); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow3
        {
            get { return _massFlowRates[11][2]; }
            set { SetFlowRate(11, 2, value, ref _speed12MassFlow3); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow4
        {
            get { return _massFlowRates[11][3]; }
            set { SetFlowRate(11, 3, value, ref _speed12MassFlow4); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow5
        {
            // Flow 5 of speed 12 reads column 4 of row 11.
            get { return _massFlowRates[11][4]; }
            set { SetFlowRate(11, 4, value, ref _speed12MassFlow5); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow6
        {
            get { return _massFlowRates[11][5]; }
            set { SetFlowRate(11, 5, value, ref _speed12MassFlow6); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow7
        {
            get { return _massFlowRates[11][6]; }
            set { SetFlowRate(11, 6, value, ref _speed12MassFlow7); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow8
        {
            get { return _massFlowRates[11][7]; }
            set { SetFlowRate(11, 7, value, ref _speed12MassFlow8); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow9
        {
            // Flow 9 of speed 12 reads column 8.
            get { return _massFlowRates[11][8]; }
            set { SetFlowRate(11, 8, value, ref _speed12MassFlow9); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow10
        {
            get { return _massFlowRates[11][9]; }
            set { SetFlowRate(11, 9, value, ref _speed12MassFlow10); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow11
        {
            // Flow 11 reads column 10 of row 11.
            get { return _massFlowRates[11][10]; }
            set { SetFlowRate(11, 10, value, ref _speed12MassFlow11); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow12
        {
            get { return _massFlowRates[11][11]; }
            set { SetFlowRate(11, 11, value, ref _speed12MassFlow12); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow13
        {
            get { return _massFlowRates[11][12]; }
            // Setter for flow 13: index pair (11, 12), backing field _speed12MassFlow13.
            set { SetFlowRate(11, 12, value, ref _speed12MassFlow13); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow14
        {
            get { return _massFlowRates[11][13]; }
            set { SetFlowRate(11, 13, value, ref _speed12MassFlow14); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed12MassFlow15
        {
            // Last speed-12 slot, [11][14]. Row 11's inner array needs fifteen entries for this
            // read to stay in bounds.
            get { return _massFlowRates[11][14]; }
            set { SetFlowRate(11, 14, value, ref _speed12MassFlow15); }
        }

        #region ROW13
        /// <summary>
        /// The percentage of normal operating speed for this row
        /// </summary>
        [Spec(Label = "Rotational speed %", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, IsParameterizable = false, Default = 40, Min = 1)]
        public Int32 Omega13
        {
            // Speed 13 is index 12, the highest _speeds index read in this file. The spec default
            // of 40 continues the step of five down from 50 and 45.
            get { return _speeds[12]; }
            set { SetOmega(12, value, ref _omega13); }
        }

        /// <summary>
        /// The number of flow rates
        /// </summary>

        [Spec(Label = "Number of flow rates", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
        IsPersistent = true, Default = 0, Min = 0, Max = 15)]
        public Int32 NFlow13
        {
            // _nFlows[12] holds speed 13's flow count, declared 0 to 15 with a default of 0.
            get { return _nFlows[12]; }
            set { SetNFlow(12, value, ref _nFlow13); }
        }


        /// <summary>
        /// The minimum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Minimum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.18 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow13
        {
            // The default of 0.18 kg/s continues the 0.03 kg/s step down from 0.24 and 0.21.
            get { return _minFlow13; }
            set { _minFlow13 = value; }
        }

        /// <summary>
        /// The maximum flow rate at operating speed.
        /// </summary>
        [Spec(Label = "Maximum flow rate", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.3 [kg s^-1]", Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow13
        {
            // The default of 0.3 kg/s gives a band of 0.30 − 0.18 = 0.12 kg/s, the same width as
            // for speeds 11 and 12.
            get { return _maxFlow13; }
            set { _maxFlow13 = value; }
        }
        #endregion

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow1
        {
            // Speed 13, flow 1 maps to row 12, column 0 of _massFlowRates.
            get { return _massFlowRates[12][0]; }
            set { SetFlowRate(12, 0, value, ref _speed13MassFlow1); }
        }

        [Spec(Label = " ", Group = "          ", Access = SpecAccess.Hidden, Usage = SpecUsage.Output,
         IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]",
         Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow2
        {
            get { return _massFlowRates[12][1]; }
            // Flow 2 of speed 13: the setter passes (12, 1) and _speed13MassFlow2 by ref, matching
            // the getter's [12][1].
            set { SetFlowRate(12, 1, value, ref _speed13MassFlow2); }
        }
    }
}
