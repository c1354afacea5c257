/*
 * Exposes per-speed compressor-map inputs as spec-annotated properties of TurboSetup, grouped by
 * speed line: a rotational speed percentage, a flow-rate count, minimum and maximum flow, and up
 * to fifteen mass-flow slots. Mass-flow, speed and count getters read shared jagged or flat arrays
 * indexed by speed line and slot, and their setters hand the speed index, the slot index, the new
 * value and a per-property backing field by ref to SetFlowRate, SetOmega or SetNFlow. Minimum and
 * maximum flow skip those helpers and read and write their own fields directly. Each property's
 * Spec attribute supplies its label, group, default, bounds and persistence flags.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.TSBase.Data
{
   public partial class TurboSetup: VistaToolsDataObject 
   {
      #region 0100-Speed1-------------------------------------------------------------

      [Spec( Label = " ", Group = " ",Access = SpecAccess.Full, Usage = SpecUsage.Input , IsPersistent = true, IsParameterizable = false, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed1MassFlow12
      {
         get { return _massFlowRates[ 0 ][ 11 ]; }
         // The setter passes its own backing field by ref alongside the row and slot, while the
         // getter reads the array slot rather than that field.
         set { SetFlowRate( 0, 11, value, ref _speed1MassFlow12 ); }
      }

      [Spec( Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity Speed1MassFlow13
      {
          get { return _massFlowRates[0][12]; }
          set { SetFlowRate(0, 12, value, ref _speed1MassFlow13); }
      }

      /// <summary>
      /// Same pattern as its neighbours: speed row 0, slot 13. A copied property must update both
      /// the getter index and the SetFlowRate index together, or reads and writes will hit
      /// different slots.
      /// </summary>
      [Spec( Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity Speed1MassFlow14
      {
          get { return _massFlowRates[0][13]; }
          set { SetFlowRate(0, 13, value, ref _speed1MassFlow14); }
      }

      [Spec( Label = " ", Group = " ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity Speed1MassFlow15
      {
          // Slot 14 is the last of the fifteen slots per speed row, matching the Max = 15 bound on
          // the NFlow properties.
          get { return _massFlowRates[0][14]; }
          set { SetFlowRate(0, 14, value, ref _speed1MassFlow15); }
      }

      #endregion

      #region 0200-Speed2-------------------------------------------------------------
      
      /// <summary>
      /// Default rotational speeds step down by five points per speed line: 95 here, then 90 and
      /// 85. Min = 1 keeps the percentage at one or above.
      /// </summary>
      [Spec( Label = "Rotational speed %", Group = "  ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, Default = 95, Min = 1 )]
      public int Omega2
      {
         get { return _speeds[ 1 ]; }
         // SetOmega receives the speed index plus the backing field by ref, the same calling shape
         // SetFlowRate uses for mass flows.
         set { SetOmega( 1, value, ref _omega2 ); }
      }

      /// <summary>
      /// Min = 0 and Max = 15 bound the count to the fifteen mass-flow slots that each speed row
      /// exposes. A default of 0 means a new setup starts with no flow points on this line.
      /// </summary>
      [Spec( Label = "Number of flow rates", Group = "  ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 0, Min = 0, Max = 15 )]
      public int NFlow2
      {
         get { return _nFlows[ 1 ]; }
         // Written through SetNFlow with the speed index and a backing field, not by assigning the
         // array directly.
         set { SetNFlow( 1, value,ref _nFlow2 ); }
      }

      /// <summary>
      /// Unlike the slot properties, the minimum flow has a non-zero default of 0.51 kg/s and no
      /// IsParameterizable setting.
      /// </summary>
      [Spec( Label = "Minimum flow rate", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.51 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity MinFlow2
      {
         // Plain field access: no helper call and no array, so nothing else is updated when this
         // changes.
         get { return _minFlow2; }
         set { _minFlow2 = value; }
      }

      /// <summary>
      /// Defaults to 0.63 kg/s, above MinFlow2's 0.51. The attribute only sets a lower bound of
      /// zero, so the order between minimum and maximum is not enforced here.
      /// </summary>
      [Spec( Label = "Maximum flow rate", Group = "  ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.63 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity MaxFlow2
      {
         get { return _maxFlow2; }
         set { _maxFlow2 = value; }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow1
      {
          get { return _massFlowRates[1][0]; }
          set { SetFlowRate(1, 0, value, ref _speed2MassFlow1); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow2
      {
          get { return _massFlowRates[1][1]; }
          set { SetFlowRate(1, 1, value, ref _speed2MassFlow2); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow3
      {
          get { return _massFlowRates[1][2]; }
          set { SetFlowRate(1, 2, value, ref _speed2MassFlow3); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow4
      {
          get { return _massFlowRates[1][3]; }
          set { SetFlowRate(1, 3, value, ref _speed2MassFlow4); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow5
      {
          get { return _massFlowRates[1][4]; }
          set { SetFlowRate(1, 4, value, ref _speed2MassFlow5); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow6
      {
          get { return _massFlowRates[1][5]; }
          set { SetFlowRate(1, 5, value, ref _speed2MassFlow6); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow7
      {
          get { return _massFlowRates[1][6]; }
          set { SetFlowRate(1, 6, value, ref _speed2MassFlow7); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow8
      {
          get { return _massFlowRates[1][7]; }
          set { SetFlowRate(1, 7, value, ref _speed2MassFlow8); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow9
      {
          get { return _massFlowRates[1][8]; }
          set { SetFlowRate(1, 8, value, ref _speed2MassFlow9); }
      }

      /// <summary>
      /// Slots 10 to 15 are present for every complete speed line, so the array row must hold
      /// fifteen entries even when NFlow2 is smaller.
      /// </summary>
      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow10
      {
          get { return _massFlowRates[1][9]; }
          set { SetFlowRate(1, 9, value, ref _speed2MassFlow10); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow11
      {
          get { return _massFlowRates[1][10]; }
          set { SetFlowRate(1, 10, value, ref _speed2MassFlow11); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow12
      {
          get { return _massFlowRates[1][11]; }
          set { SetFlowRate(1, 11, value, ref _speed2MassFlow12); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow13
      {
          get { return _massFlowRates[1][12]; }
          set { SetFlowRate(1, 12, value, ref _speed2MassFlow13); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow14
      {
          get { return _massFlowRates[1][13]; }
          set { SetFlowRate(1, 13, value, ref _speed2MassFlow14); }
      }

      [Spec( Label = " ", Group = "  ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed2MassFlow15
      {
          get { return _massFlowRates[1][14]; }
          set { SetFlowRate(1, 14, value, ref _speed2MassFlow15); }
      }

      #endregion

      #region 0300-Speed3-------------------------------------------------------------

      [Spec( Label = "Rotational speed %", Group = "   ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, Default = 90, Min = 1 )]
      public int Omega3
      {
         get { return _speeds[ 2 ]; }
         set { SetOmega( 2, value, ref _omega3 ); }
      }

      /// <summary>
      /// Same 0 to 15 count bound as the other speed lines, stored at _nFlows[2].
      /// </summary>
      [Spec( Label = "Number of flow rates", Group = "   ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 0, Min = 0, Max = 15 )]
      public int NFlow3
      {
         get { return _nFlows[ 2 ]; }
         set { SetNFlow( 2, value ,ref _nFlow3 ); }
      }

      [Spec( Label = "Minimum flow rate", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.48 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity MinFlow3
      {
         get { return _minFlow3; }
         set { _minFlow3 = value; }
      }

      /// <summary>
      /// Defaults to 0.6 kg/s. The defaults fall with speed: 0.63, then 0.6, then 0.57.
      /// </summary>
      [Spec( Label = "Maximum flow rate", Group = "   ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.6 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity MaxFlow3
      {
         get { return _maxFlow3; }
         set { _maxFlow3 = value; }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow1
      {
          get { return _massFlowRates[2][0]; }
          set { SetFlowRate(2, 0, value, ref _speed3MassFlow1); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow2
      {
          get { return _massFlowRates[2][1]; }
          set { SetFlowRate(2, 1, value, ref _speed3MassFlow2); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow3
      {
          get { return _massFlowRates[2][2]; }
          set { SetFlowRate(2, 2, value, ref _speed3MassFlow3); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow4
      {
          get { return _massFlowRates[2][3]; }
          set { SetFlowRate(2, 3, value, ref _speed3MassFlow4); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow5
      {
          get { return _massFlowRates[2][4]; }
          set { SetFlowRate(2, 4, value, ref _speed3MassFlow5); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow6
      {
          get { return _massFlowRates[2][5]; }
          set { SetFlowRate(2, 5, value, ref _speed3MassFlow6); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow7
      {
          get { return _massFlowRates[2][6]; }
          set { SetFlowRate(2, 6, value, ref _speed3MassFlow7); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow8
      {
          get { return _massFlowRates[2][7]; }
          set { SetFlowRate(2, 7, value, ref _speed3MassFlow8); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow9
      {
          get { return _massFlowRates[2][8]; }
          set { SetFlowRate(2, 8, value, ref _speed3MassFlow9); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow10
      {
          get { return _massFlowRates[2][9]; }
          set { SetFlowRate(2, 9, value, ref _speed3MassFlow10); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow11
      {
          get { return _massFlowRates[2][10]; }
          set { SetFlowRate(2, 10, value, ref _speed3MassFlow11); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow12
      {
          get { return _massFlowRates[2][11]; }
          set { SetFlowRate(2, 11, value, ref _speed3MassFlow12); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow13
      {
          get { return _massFlowRates[2][12]; }
          set { SetFlowRate(2, 12, value, ref _speed3MassFlow13); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow14
      {
          get { return _massFlowRates[2][13]; }
          set { SetFlowRate(2, 13, value, ref _speed3MassFlow14); }
      }

      [Spec( Label = " ", Group = "   ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed3MassFlow15
      {
          get { return _massFlowRates[2][14]; }
          set { SetFlowRate(2, 14, value, ref _speed3MassFlow15); }
      }

      #endregion

      #region 0400-Speed4


      [Spec( Label = "Rotational speed %", Group = "    ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, Default = 85, Min = 1 )]
      public int Omega4
      {
         // Index 3 in _speeds, so _speeds must hold at least four entries for these getters.
         get { return _speeds[ 3 ]; }
         set { SetOmega( 3, value, ref _omega4 ); }
      }

      [Spec( Label = "Number of flow rates", Group = "    ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 0, Min = 0, Max = 15 )]
      public int NFlow4
      {
         get { return _nFlows[ 3 ]; }
         set { SetNFlow( 3, value ,ref _nFlow4 ); }
      }

      /// <summary>
      /// Defaults to 0.45 kg/s, continuing the per-line minimums 0.51, 0.48 and 0.45.
      /// </summary>
      [Spec( Label = "Minimum flow rate", Group = "    ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.45 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity MinFlow4
      {
         get { return _minFlow4; }
         set { _minFlow4 = value; }
      }

      /// <summary>
      /// Defaults to 0.57 kg/s. Like the other maximums, only Min = 0.0 is declared, with no upper
      /// bound.
      /// </summary>
      [Spec( Label = "Maximum flow rate", Group = "    ", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.57 [kg s^-1]", Min = "0.0 [kg s^-1]" )]
      public Quantity MaxFlow4
      {
         get { return _maxFlow4; }
         set { _maxFlow4 = value; }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow1
      {
          get { return _massFlowRates[3][0]; }
          set { SetFlowRate(3, 0, value, ref _speed4MassFlow1); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow2
      {
          get { return _massFlowRates[3][1]; }
          set { SetFlowRate(3, 1, value, ref _speed4MassFlow2); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow3
      {
          get { return _massFlowRates[3][2]; }
          set { SetFlowRate(3, 2, value, ref _speed4MassFlow3); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow4
      {
          get { return _massFlowRates[3][3]; }
          set { SetFlowRate(3, 3, value, ref _speed4MassFlow4); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow5
      {
          get { return _massFlowRates[3][4]; }
          set { SetFlowRate(3, 4, value, ref _speed4MassFlow5); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow6
      {
          get { return _massFlowRates[3][5]; }
          set { SetFlowRate(3, 5, value, ref _speed4MassFlow6); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow7
      {
          get { return _massFlowRates[3][6]; }
          set { SetFlowRate(3, 6, value, ref _speed4MassFlow7); }
      }

      [Spec( Label = " ", Group = "    ",Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
      public Quantity Speed4MassFlow8
      {
          get { return _massFlowRates[3][7]; }
          set { SetFlowRate(3, 7, value, ref _speed4MassFlow8); }
      }

      #endregion
   }
}
