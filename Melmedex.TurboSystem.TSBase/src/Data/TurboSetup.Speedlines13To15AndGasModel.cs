/*
 * Exposes speedlines 13 to 15 of a flow schedule, plus the gas-property choices, as
 * spec-described, persisted properties of the TurboSetup partial class. Each mass-flow property
 * maps a one-based speedline number and flow number onto a zero-based cell of the shared jagged
 * array _massFlowRates. It reads that cell directly and routes writes through SetFlowRate, passing
 * the row, the column, the value and a named backing field by reference. The rotational-speed and
 * flow-count properties split the same way, over _speeds and _nFlows through SetOmega and
 * SetNFlow. The min/max flow and gas-model properties simply store and return their own fields.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    #region Using Directives
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Units;
    using Melmedex.TurboSystem.AFDCore;
    using Melmedex.TurboSystem.CPDCore;
    using Melmedex.TurboSystem.VistaCommonTools;
    #endregion

    public partial class TurboSetup : VistaToolsDataObject
    {
        #region Flow schedule specs (each point has 0..15 flow rates)
        #region Speedline Point 13
        /// <summary>
        /// The spec metadata marks the cell as OutputOnly with Access None and persisted. It is a
        /// mass-flow quantity whose default and lower bound are written as value-with-unit strings
        /// in kilograms per second. The label is a single space, so the cell carries no caption
        /// text of its own.
        /// </summary>
        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow3
        {
            // Both indices are zero-based, so speedline 13 becomes row 12 and flow 3 becomes
            // column 2; Speed13MassFlow3 therefore reads _massFlowRates[12][2]. The getter returns
            // the array cell, not _speed13MassFlow3, so callers see whatever the array holds.
            get { return _massFlowRates[12][2]; }
            // Row, column, value and the named field all go to SetFlowRate together, so any
            // checking or copying between the array cell and _speed13MassFlow3 belongs to that
            // helper. Neither is assigned here directly.
            set { SetFlowRate(12, 2, value, ref _speed13MassFlow3); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow4
        {
            // The same mapping moves one column on: flow 4 on speedline 13 is column 3 of row 12.
            get { return _massFlowRates[12][3]; }
            // The ref argument must name the field that matches this row and column. Passing a
            // neighbour's field would pair _massFlowRates[12][3] with the wrong backing store.
            set { SetFlowRate(12, 3, value, ref _speed13MassFlow4); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow5
        {
            // Flow 5 gives column 4, worked as 5 − 1 = 4; the row stays 12 for every Speed13
            // property.
            get { return _massFlowRates[12][4]; }
            set { SetFlowRate(12, 4, value, ref _speed13MassFlow5); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow6
        {
            // Column 5 of row 12, following the pattern of subtracting one from the flow number.
            get { return _massFlowRates[12][5]; }
            set { SetFlowRate(12, 5, value, ref _speed13MassFlow6); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow7
        {
            // Speed13MassFlow7 reads _massFlowRates[12][6].
            get { return _massFlowRates[12][6]; }
            set { SetFlowRate(12, 6, value, ref _speed13MassFlow7); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow8
        {
            // Flow 8 maps to column 7; the getter performs no bounds or unit conversion of its own
            // and returns the stored Quantity as is.
            get { return _massFlowRates[12][7]; }
            set { SetFlowRate(12, 7, value, ref _speed13MassFlow8); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow9
        {
            // Column 8 of row 12. Reads and writes of this property touch only this one cell index
            // pair.
            get { return _massFlowRates[12][8]; }
            set { SetFlowRate(12, 8, value, ref _speed13MassFlow9); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow10
        {
            // Flow 10 gives column 9. Two-digit flow numbers follow the same minus-one rule, so no
            // column is skipped between 9 and 10.
            get { return _massFlowRates[12][9]; }
            set { SetFlowRate(12, 9, value, ref _speed13MassFlow10); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow11
        {
            // Column 10 of row 12.
            get { return _massFlowRates[12][10]; }
            set { SetFlowRate(12, 10, value, ref _speed13MassFlow11); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow12
        {
            // Speed13MassFlow12 reads _massFlowRates[12][11].
            get { return _massFlowRates[12][11]; }
            set { SetFlowRate(12, 11, value, ref _speed13MassFlow12); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow13
        {
            // Here the row and column coincide at 12, because speedline 13 and flow 13 both drop
            // by one.
            get { return _massFlowRates[12][12]; }
            set { SetFlowRate(12, 12, value, ref _speed13MassFlow13); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow14
        {
            // Column 13 of row 12.
            get { return _massFlowRates[12][13]; }
            set { SetFlowRate(12, 13, value, ref _speed13MassFlow14); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed13MassFlow15
        {
            // Flow 15 maps to column 14, the highest column this file addresses. That fits the Max
            // of 15 declared on the flow-count specs.
            get { return _massFlowRates[12][14]; }
            // Last setter of row 12. Together with the other Speed13 setters, it makes the row's
            // writes pass through SetFlowRate with row index 12.
            set { SetFlowRate(12, 14, value, ref _speed13MassFlow15); }
        }

        /// <summary>
        /// This is an integer percentage rather than a Quantity, and it is not parameterizable. Its
        /// default is 35 and its minimum is 1, so zero is outside the declared range.
        /// </summary>
        [Spec(Label = "Rotational speed %",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            IsParameterizable = false,
            Default = 35,
            Min = 1)]
        public int Omega14
        {
            // Omega14 uses index 13, the same row as the Speed14MassFlow properties below, so this
            // speed pairs with those flow cells rather than with the Speed13 ones above it.
            get { return _speeds[13]; }
            // As with the flows, the write goes through a helper with the array index and a ref to
            // _omega14, while the read comes from _speeds[13].
            set { SetOmega(13, value, ref _omega14); }
        }
        /// <summary>
        /// The range 0 to 15 lets the count span from no flow points up to all fifteen columns a
        /// speedline row offers; the default of 0 starts the row empty.
        /// </summary>
        [Spec(Label = "Number of flow rates",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            Default = 0,
            Min = 0,
            Max = 15)]
        public int NFlow14
        {
            // Reads _nFlows[13], the count for the row shared with Omega14 and
            // Speed14MassFlow1..15.
            get { return _nFlows[13]; }
            // The value and ref _nFlow14 go to SetNFlow. This setter itself does not clamp to the
            // 0..15 spec range.
            set { SetNFlow(13, value, ref _nFlow14); }
        }

        /// <summary>
        /// Defaults to 0.15 kg s^-1 with a declared lower bound of zero.
        /// </summary>
        [Spec(Label = "Minimum flow rate",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.15 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow14
        {
            // Unlike the indexed properties, min and max flow use a plain field with no array cell
            // and no helper. A set stores the value exactly as given and does not compare it with
            // MaxFlow14.
            get { return _minFlow14; }
            set { _minFlow14 = value; }
        }

        [Spec(Label = "Maximum flow rate",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.27 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow14
        {
            // Defaults to 0.27 kg s^-1, so with both defaults the range for index 13 runs from
            // 0.15 to 0.27 kg s^-1.
            get { return _maxFlow14; }
            // Direct assignment. Keeping this value above MinFlow14 rests with whoever sets them.
            set { _maxFlow14 = value; }
        }
        #endregion

        #region Speedline Point 14
        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow1
        {
            // Speedline 14 starts row 13 at column 0; flow 1 minus one gives the first column.
            get { return _massFlowRates[13][0]; }
            // Same write path as row 12, with row index 13 and the matching _speed14MassFlow1
            // field.
            set { SetFlowRate(13, 0, value, ref _speed14MassFlow1); }
        }
        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow2
        {
            // Column 1 of row 13.
            get { return _massFlowRates[13][1]; }
            set { SetFlowRate(13, 1, value, ref _speed14MassFlow2); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow3
        {
            // Speed14MassFlow3 reads _massFlowRates[13][2], directly below Speed13MassFlow3 in the
            // same column.
            get { return _massFlowRates[13][2]; }
            set { SetFlowRate(13, 2, value, ref _speed14MassFlow3); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow4
        {
            // Column 3 of row 13.
            get { return _massFlowRates[13][3]; }
            set { SetFlowRate(13, 3, value, ref _speed14MassFlow4); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow5
        {
            get { return _massFlowRates[13][4]; }
            set { SetFlowRate(13, 4, value, ref _speed14MassFlow5); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow6
        {
            // Flow 6 maps to column 5.
            get { return _massFlowRates[13][5]; }
            set { SetFlowRate(13, 5, value, ref _speed14MassFlow6); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow7
        {
            get { return _massFlowRates[13][6]; }
            set { SetFlowRate(13, 6, value, ref _speed14MassFlow7); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow8
        {
            // Column 7 of row 13.
            get { return _massFlowRates[13][7]; }
            set { SetFlowRate(13, 7, value, ref _speed14MassFlow8); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow9
        {
            get { return _massFlowRates[13][8]; }
            set { SetFlowRate(13, 8, value, ref _speed14MassFlow9); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow10
        {
            // Speed14MassFlow10 reads _massFlowRates[13][9].
            get { return _massFlowRates[13][9]; }
            set { SetFlowRate(13, 9, value, ref _speed14MassFlow10); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow11
        {
            get { return _massFlowRates[13][10]; }
            set { SetFlowRate(13, 10, value, ref _speed14MassFlow11); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow12
        {
            // Column 11 of row 13.
            get { return _massFlowRates[13][11]; }
            set { SetFlowRate(13, 11, value, ref _speed14MassFlow12); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow13
        {
            get { return _massFlowRates[13][12]; }
            set { SetFlowRate(13, 12, value, ref _speed14MassFlow13); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow14
        {
            // Row 13, column 13: speedline 14 and flow 14 both drop by one.
            get { return _massFlowRates[13][13]; }
            set { SetFlowRate(13, 13, value, ref _speed14MassFlow14); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed14MassFlow15
        {
            // Flow 15 gives the last column, 14, of row 13.
            get { return _massFlowRates[13][14]; }
            set { SetFlowRate(13, 14, value, ref _speed14MassFlow15); }
        }
        /// <summary>
        /// Same spec shape as Omega14, but the default is 30 instead of 35, so by default this
        /// index carries a lower percentage than index 13.
        /// </summary>
        [Spec(Label = "Rotational speed %",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            IsParameterizable = false,
            Default = 30,
            Min = 1)]
        public int Omega15
        {
            // Omega15 reads _speeds[14], the row shared with the Speed15MassFlow properties.
            get { return _speeds[14]; }
            // The write goes through SetOmega with index 14 and ref _omega15.
            set { SetOmega(14, value, ref _omega15); }
        }
        /// <summary>
        /// The count for index 14 uses the same 0 to 15 range and an empty default.
        /// </summary>
        [Spec(Label = "Number of flow rates",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            Default = 0,
            Min = 0,
            Max = 15)]
        public int NFlow15
        {
            // Reads _nFlows[14].
            get { return _nFlows[14]; }
            // SetNFlow receives index 14 and the _nFlow15 field by reference.
            set { SetNFlow(14, value, ref _nFlow15); }
        }

        /// <summary>
        /// Defaults to 0.12 kg s^-1, below the 0.15 default used for index 13.
        /// </summary>
        [Spec(Label = "Minimum flow rate",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.12 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity MinFlow15
        {
            // A plain field with no array or helper involved. The setter accepts any Quantity,
            // including one below the spec's zero minimum, because no check happens here.
            get { return _minFlow15; }
            set { _minFlow15 = value; }
        }

        /// <summary>
        /// Defaults to 0.24 kg s^-1, so with both defaults the range is 0.12 to 0.24 kg s^-1.
        /// </summary>
        [Spec(Label = "Maximum flow rate",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.24 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity MaxFlow15
        {
            // Returns _maxFlow15 directly. The setter does not relate it to MinFlow15.
            get { return _maxFlow15; }
            set { _maxFlow15 = value; }
        }
        #endregion

        #region Speedline Point 15
        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow1
        {
            // Speedline 15 is row 14, the highest row this file addresses; flow 1 is column 0.
            get { return _massFlowRates[14][0]; }
            // Row 14 writes go through SetFlowRate like the rows above, each paired with its own
            // _speed15MassFlow field.
            set { SetFlowRate(14, 0, value, ref _speed15MassFlow1); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow2
        {
            // Column 1 of row 14.
            get { return _massFlowRates[14][1]; }
            set { SetFlowRate(14, 1, value, ref _speed15MassFlow2); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow3
        {
            // Speed15MassFlow3 reads _massFlowRates[14][2].
            get { return _massFlowRates[14][2]; }
            set { SetFlowRate(14, 2, value, ref _speed15MassFlow3); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow4
        {
            // Column 3 of row 14.
            get { return _massFlowRates[14][3]; }
            set { SetFlowRate(14, 3, value, ref _speed15MassFlow4); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow5
        {
            // Flow 5 maps to column 4.
            get { return _massFlowRates[14][4]; }
            set { SetFlowRate(14, 4, value, ref _speed15MassFlow5); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow6
        {
            // Column 5 of row 14.
            get { return _massFlowRates[14][5]; }
            set { SetFlowRate(14, 5, value, ref _speed15MassFlow6); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow7
        {
            // Speed15MassFlow7 reads _massFlowRates[14][6].
            get { return _massFlowRates[14][6]; }
            set { SetFlowRate(14, 6, value, ref _speed15MassFlow7); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow8
        {
            // Column 7 of row 14.
            get { return _massFlowRates[14][7]; }
            set { SetFlowRate(14, 7, value, ref _speed15MassFlow8); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow9
        {
            // Flow 9 maps to column 8.
            get { return _massFlowRates[14][8]; }
            set { SetFlowRate(14, 8, value, ref _speed15MassFlow9); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow10
        {
            // Column 9 of row 14.
            get { return _massFlowRates[14][9]; }
            set { SetFlowRate(14, 9, value, ref _speed15MassFlow10); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow11
        {
            // Speed15MassFlow11 reads _massFlowRates[14][10].
            get { return _massFlowRates[14][10]; }
            set { SetFlowRate(14, 10, value, ref _speed15MassFlow11); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow12
        {
            // Column 11 of row 14.
            get { return _massFlowRates[14][11]; }
            set { SetFlowRate(14, 11, value, ref _speed15MassFlow12); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow13
        {
            // Flow 13 maps to column 12.
            get { return _massFlowRates[14][12]; }
            set { SetFlowRate(14, 12, value, ref _speed15MassFlow13); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow14
        {
            // Column 13 of row 14.
            get { return _massFlowRates[14][13]; }
            set { SetFlowRate(14, 13, value, ref _speed15MassFlow14); }
        }

        [Spec(Label = " ",
            Group = "          ",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            QuantityName = "Mass Flow",
            Default = "0.0 [kg s^-1]",
            Min = "0.0 [kg s^-1]")]
        public Quantity Speed15MassFlow15
        {
            // Row 14 and column 14 together are the furthest cell this file reads, worked as
            // speedline 15 − 1 and flow 15 − 1.
            get { return _massFlowRates[14][14]; }
            // Final flow setter. Its row and column pair, 14 and 14, must stay consistent with the
            // getter above, or reads and writes would address different cells.
            set { SetFlowRate(14, 14, value, ref _speed15MassFlow15); }
        }
        #endregion
        #endregion

        #region Gas Model Spec Fields
        /// <summary>
        /// Chooses the gas model from an enum and defaults to Air_Ideal. Like the flow specs, it is
        /// persisted and marked OutputOnly with Access None.
        /// </summary>
        [Spec(
            Label = "Model",
            Group = "Gas properties",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            Default = GasPropsTypes.GasModelType.Air_Ideal)]
        public GasPropsTypes.GasModelType GasModel
        {
            // Returns the stored enum without any lookup or conversion.
            get { return _gasModel; }

            // Stores the value directly. Changing the model here does not update
            // MaterialPropsOption or MaterialNameSelection, so the three fields are set
            // independently.
            set { _gasModel = value; }
        }

        /// <summary>
        /// Chooses the material-properties option from an enum, defaulting to the Material member.
        /// </summary>
        [Spec(
            Label = "Material option",
            Group = "Gas properties",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            Default = GasPropsTypes.MaterialPropsType.Material)]
        public GasPropsTypes.MaterialPropsType MaterialPropsOption
        {
            // Plain field access, with no dependency on GasModel in this getter.
            get { return _materialPropsOption; }
            set { _materialPropsOption = value; }
        }

        /// <summary>
        /// Picks a material name from an enum whose default member shares the Air_Ideal name used
        /// by the gas-model default.
        /// </summary>
        [Spec(
            Label = "Material name",
            Group = "Gas properties",
            Access = SpecAccess.None,
            Usage = SpecUsage.OutputOnly,
            IsPersistent = true,
            Default = GasPropsTypes.MaterialNamesList.Air_Ideal)]
        public GasPropsTypes.MaterialNamesList MaterialNameSelection
        {
            // Returns the stored selection as is. Any consistency with GasModel rests on the code
            // that reads these values.
            get { return _materialNameSelection; }

            set { _materialNameSelection = value; }
        }
#endregion  
    }
}
