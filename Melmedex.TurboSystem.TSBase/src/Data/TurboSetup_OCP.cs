/*
 * Declares configuration values for turbo setup speed lines four to seven as Spec-attributed
 * properties, which carry labels, units, defaults, bounds and persistence flags for a spec
 * framework to read. Each speed line has a rotational speed percentage, a count of flow rates, a
 * minimum and a maximum flow rate, and a series of numbered mass flow entries. The speed, count
 * and mass flow getters read shared per-speed arrays indexed from zero. Their setters pass the
 * row, the column and a per-property backing field by reference to the SetOmega, SetNFlow and
 * SetFlowRate helpers. The minimum and maximum flow rates instead read and write their own fields
 * directly.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.CCMInterface;

namespace Melmedex.TurboSystem.TSBase.Data
{
	public partial class TurboSetup
	{
		/// <summary>
		/// Ninth mass flow entry of speed line four. The speed number minus one gives the row and
		/// the entry number minus one gives the column, so 4 and 9 become _massFlowRates[3][8]. The
		/// Spec declares a mass flow quantity with a default of zero and a lower bound of zero.
		/// Every speed-four property here shares the four-space Group string.
		/// </summary>
		[Spec(Label = " " , Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow9
		{
			get
			{
				// The getter reads the shared array, not _speed4MassFlow9, so a value written
				// through the setter is visible here only to the extent that SetFlowRate brings
				// the array in line with it.
				return _massFlowRates[3][8];
			}
			set
			{
				// Row 3 and column 8 must match the indices the getter reads. If they drift apart,
				// writes and reads hit different cells. The backing field is passed by reference
				// so that SetFlowRate can update it in place.
				SetFlowRate(3, 8, value, ref _speed4MassFlow9);
			}
		}

		/// <summary>
		/// Tenth entry for speed four; 4 and 10 map to _massFlowRates[3][9].
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow10
		{
			get
			{
				return _massFlowRates[3][9];
			}
			set
			{
				// Same row as the getter, and the column is one less than the entry number in the
				// property name.
				SetFlowRate(3, 9, value, ref _speed4MassFlow10);
			}
		}

		/// <summary>
		/// Eleventh entry for speed four, stored at row 3, column 10.
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow11
		{
			get
			{
				return _massFlowRates[3][10];
			}
			set
			{
				SetFlowRate(3, 10, value, ref _speed4MassFlow11);
			}
		}

		/// <summary>
		/// Twelfth entry for speed four, stored at row 3, column 11.
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow12
		{
			get
			{
				return _massFlowRates[3][11];
			}
			set
			{
				SetFlowRate(3, 11, value, ref _speed4MassFlow12);
			}
		}

		/// <summary>
		/// Thirteenth entry for speed four, stored at row 3, column 12.
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow13
		{
			get
			{
				return _massFlowRates[3][12];
			}
			set
			{
				SetFlowRate(3, 12, value, ref _speed4MassFlow13);
			}
		}

		/// <summary>
		/// Fourteenth entry for speed four, stored at row 3, column 13.
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow14
		{
			get
			{
				return _massFlowRates[3][13];
			}
			set
			{
				SetFlowRate(3, 13, value, ref _speed4MassFlow14);
			}
		}

		/// <summary>
		/// Fifteenth and last entry for speed four. Column 14 is the highest column these
		/// properties use, matching the flow-count maximum of 15 declared on NFlow5 to NFlow7.
		/// </summary>
		[Spec(Label = " ", Group = "    ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed4MassFlow15
		{
			get
			{
				return _massFlowRates[3][14];
			}
			set
			{
				// Any new entry would need its own backing field and matching row and column,
				// since the helper takes all three.
				SetFlowRate(3, 14, value, ref _speed4MassFlow15);
			}
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// Rotational speed percentage for speed line five, read from _speeds at index 4. It
		/// defaults to 80 with a declared minimum of 1. It and the other Omega properties are the
		/// only ones here that set IsParameterizable to false.
		/// </summary>
		[Spec(Label = "Rotational speed %", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, IsParameterizable = false, Default = 80, Min = 1)]
		public int Omega5
		{
			get { return _speeds[4]; }
			// SetOmega receives the zero-based index together with a reference to _omega5, like
			// SetFlowRate. The 4 here and the 4 in the getter must change together if speed lines
			// are renumbered.
			set { SetOmega(4, value, ref _omega5); }
		}

		/// <summary>
		/// Number of mass flow entries for speed five, read from _nFlows[4]. The Spec bounds it to
		/// 0 through 15, one per numbered entry, and it defaults to 0.
		/// </summary>
		[Spec(Label = "Number of flow rates", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
		public int NFlow5
		{
			get { return _nFlows[4]; }
			// Goes through SetNFlow with index 4 rather than assigning _nFlow5, so any bookkeeping
			// tied to a count change stays in that helper.
			set { SetNFlow(4, value, ref _nFlow5); }
		}

		/// <summary>
		/// Lower end of the flow range for speed five, defaulting to 0.42 kg/s. Unlike the indexed
		/// properties, it reads and writes _minFlow5 directly, so setting it calls no helper and
		/// touches no shared array.
		/// </summary>
		[Spec(Label = "Minimum flow rate", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.42 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MinFlow5
		{
			get { return _minFlow5; }
			set { _minFlow5 = value; }
		}

		/// <summary>
		/// Upper end of the flow range for speed five, defaulting to 0.54 kg/s and stored directly
		/// in _maxFlow5. Nothing in this accessor compares it with MinFlow5.
		/// </summary>
		[Spec(Label = "Maximum flow rate", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.54 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MaxFlow5
		{
			get { return _maxFlow5; }
			set { _maxFlow5 = value; }
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// First mass flow entry for speed five, at _massFlowRates[4][0]. It shares the five-space
		/// Group string with Omega5, NFlow5, MinFlow5 and MaxFlow5.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow1
		{
			get
			{
				return _massFlowRates[4][0];
			}
			set
			{
				// Row 4 here pairs with index 4 in Omega5 and NFlow5, so all speed-five values
				// live in the same slot of their arrays.
				SetFlowRate(4, 0, value, ref _speed5MassFlow1);
			}
		}

		/// <summary>
		/// Second entry for speed five, at row 4, column 1.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow2
		{
			get
			{
				return _massFlowRates[4][1];
			}
			set
			{
				SetFlowRate(4, 1, value, ref _speed5MassFlow2);
			}
		}

		/// <summary>
		/// Third entry for speed five; 5 and 3 map to _massFlowRates[4][2].
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow3
		{
			get
			{
				return _massFlowRates[4][2];
			}
			set
			{
				SetFlowRate(4, 2, value, ref _speed5MassFlow3);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow4
		{
			get
			{
				return _massFlowRates[4][3];
			}
			set
			{
				SetFlowRate(4, 3, value, ref _speed5MassFlow4);
			}
		}

		/// <summary>
		/// Fifth entry for speed five, at _massFlowRates[4][4], where row and column coincide
		/// because both numbers are five.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow5
		{
			get
			{
				return _massFlowRates[4][4];
			}
			set
			{
				SetFlowRate(4, 4, value, ref _speed5MassFlow5);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow6
		{
			get
			{
				return _massFlowRates[4][5];
			}
			set
			{
				SetFlowRate(4, 5, value, ref _speed5MassFlow6);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow7
		{
			get
			{
				return _massFlowRates[4][6];
			}
			set
			{
				SetFlowRate(4, 6, value, ref _speed5MassFlow7);
			}
		}

		/// <summary>
		/// Eighth entry for speed five, at row 4, column 7.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow8
		{
			get
			{
				return _massFlowRates[4][7];
			}
			set
			{
				SetFlowRate(4, 7, value, ref _speed5MassFlow8);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow9
		{
			get
			{
				return _massFlowRates[4][8];
			}
			set
			{
				SetFlowRate(4, 8, value, ref _speed5MassFlow9);
			}
		}

		/// <summary>
		/// Tenth entry for speed five, at row 4, column 9.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow10
		{
			get
			{
				return _massFlowRates[4][9];
			}
			set
			{
				// As in every mass flow setter, the value is not checked against MinFlow5 or
				// MaxFlow5 here; the Spec Min of zero is attribute metadata.
				SetFlowRate(4, 9, value, ref _speed5MassFlow10);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow11
		{
			get
			{
				return _massFlowRates[4][10];
			}
			set
			{
				SetFlowRate(4, 10, value, ref _speed5MassFlow11);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow12
		{
			get
			{
				return _massFlowRates[4][11];
			}
			set
			{
				SetFlowRate(4, 11, value, ref _speed5MassFlow12);
			}
		}

		/// <summary>
		/// Thirteenth entry for speed five, at row 4, column 12.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow13
		{
			get
			{
				return _massFlowRates[4][12];
			}
			set
			{
				SetFlowRate(4, 12, value, ref _speed5MassFlow13);
			}
		}

		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow14
		{
			get
			{
				return _massFlowRates[4][13];
			}
			set
			{
				SetFlowRate(4, 13, value, ref _speed5MassFlow14);
			}
		}

		/// <summary>
		/// Fifteenth and last entry for speed five, at row 4, column 14.
		/// </summary>
		[Spec(Label = " ", Group = "     ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed5MassFlow15
		{
			get
			{
				return _massFlowRates[4][14];
			}
			set
			{
				// This is the last column for the row; an NFlow5 of 15 covers entries one through
				// fifteen, columns 0 through 14.
				SetFlowRate(4, 14, value, ref _speed5MassFlow15);
			}
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// Rotational speed percentage for speed six, at _speeds[5], defaulting to 75. The defaults
		/// step down by five per speed line: 80, 75, 70 for speeds five to seven.
		/// </summary>
		[Spec(Label = "Rotational speed %", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, IsParameterizable = false, Default = 75, Min = 1)]
		public int Omega6
		{
			get { return _speeds[5]; }
			set { SetOmega(5, value, ref _omega6); }
		}

		/// <summary>
		/// Flow entry count for speed six, read from _nFlows[5] and bounded 0 to 15 like the other
		/// speed lines.
		/// </summary>
		[Spec(Label = "Number of flow rates", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
		public int NFlow6
		{
			get { return _nFlows[5]; }
			set { SetNFlow(5, value, ref _nFlow6); }
		}

		/// <summary>
		/// Minimum flow for speed six, defaulting to 0.39 kg/s. Each speed's minimum and maximum
		/// defaults sit 0.03 below the previous speed's: 0.42, 0.39, 0.36 and 0.54, 0.51, 0.48.
		/// </summary>
		[Spec(Label = "Minimum flow rate", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.39 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MinFlow6
		{
			get { return _minFlow6; }
			set { _minFlow6 = value; }
		}

		/// <summary>
		/// Maximum flow for speed six, defaulting to 0.51 kg/s and held directly in _maxFlow6.
		/// </summary>
		[Spec(Label = "Maximum flow rate", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.51 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MaxFlow6
		{
			get { return _maxFlow6; }
			set { _maxFlow6 = value; }
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// First mass flow entry for speed six; 6 and 1 map to _massFlowRates[5][0]. Its Group
		/// string is six spaces wide.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow1
		{
			get
			{
				return _massFlowRates[5][0];
			}
			set
			{
				SetFlowRate(5, 0, value, ref _speed6MassFlow1);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow2
		{
			get
			{
				return _massFlowRates[5][1];
			}
			set
			{
				// Each setter has its own backing field, so copying a property block without
				// renaming the ref target would overwrite another entry's field.
				SetFlowRate(5, 1, value, ref _speed6MassFlow2);
			}
		}


		/// <summary>
		/// Third entry for speed six, at row 5, column 2.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow3
		{
			get
			{
				return _massFlowRates[5][2];
			}
			set
			{
				SetFlowRate(5, 2, value, ref _speed6MassFlow3);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow4
		{
			get
			{
				return _massFlowRates[5][3];
			}
			set
			{
				SetFlowRate(5, 3, value, ref _speed6MassFlow4);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow5
		{
			get
			{
				return _massFlowRates[5][4];
			}
			set
			{
				SetFlowRate(5, 4, value, ref _speed6MassFlow5);
			}
		}

		/// <summary>
		/// Sixth entry for speed six, at row 5, column 5.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow6
		{
			get
			{
				return _massFlowRates[5][5];
			}
			set
			{
				SetFlowRate(5, 5, value, ref _speed6MassFlow6);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow7
		{
			get
			{
				return _massFlowRates[5][6];
			}
			set
			{
				SetFlowRate(5, 6, value, ref _speed6MassFlow7);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow8
		{
			get
			{
				return _massFlowRates[5][7];
			}
			set
			{
				SetFlowRate(5, 7, value, ref _speed6MassFlow8);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow9
		{
			get
			{
				return _massFlowRates[5][8];
			}
			set
			{
				SetFlowRate(5, 8, value, ref _speed6MassFlow9);
			}
		}

		/// <summary>
		/// Tenth entry for speed six, at row 5, column 9.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow10
		{
			get
			{
				return _massFlowRates[5][9];
			}
			set
			{
				// Index pair and backing field must agree with the property name, since nothing
				// checks them against each other.
				SetFlowRate(5, 9, value, ref _speed6MassFlow10);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow11
		{
			get
			{
				return _massFlowRates[5][10];
			}
			set
			{
				SetFlowRate(5, 10, value, ref _speed6MassFlow11);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow12
		{
			get
			{
				return _massFlowRates[5][11];
			}
			set
			{
				SetFlowRate(5, 11, value, ref _speed6MassFlow12);
			}
		}

		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow13
		{
			get
			{
				return _massFlowRates[5][12];
			}
			set
			{
				SetFlowRate(5, 12, value, ref _speed6MassFlow13);
			}
		}

		/// <summary>
		/// Fourteenth entry for speed six, at row 5, column 13.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow14
		{
			get
			{
				return _massFlowRates[5][13];
			}
			set
			{
				SetFlowRate(5, 13, value, ref _speed6MassFlow14);
			}
		}

		/// <summary>
		/// Fifteenth and last entry for speed six, at row 5, column 14.
		/// </summary>
		[Spec(Label = " ", Group = "      ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed6MassFlow15
		{
			get
			{
				return _massFlowRates[5][14];
			}
			set
			{
				// Column 14 is the highest column allowed by a flow count of at most 15.
				SetFlowRate(5, 14, value, ref _speed6MassFlow15);
			}
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// Rotational speed percentage for speed seven, at _speeds[6], defaulting to 70 with a
		/// declared minimum of 1.
		/// </summary>
		[Spec(Label = "Rotational speed %", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, IsParameterizable = false, Default = 70, Min = 1)]
		public int Omega7
		{
			get { return _speeds[6]; }
			set { SetOmega(6, value, ref _omega7); }
		}

		/// <summary>
		/// Flow entry count for speed seven, read from _nFlows[6], defaulting to 0 and bounded 0 to
		/// 15.
		/// </summary>
		[Spec(Label = "Number of flow rates", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, Default = 0, Min = 0, Max = 15)]
		public int NFlow7
		{
			get { return _nFlows[6]; }
			set { SetNFlow(6, value, ref _nFlow7); }
		}

		/// <summary>
		/// Minimum flow for speed seven, defaulting to 0.36 kg/s and stored directly in _minFlow7.
		/// </summary>
		[Spec(Label = "Minimum flow rate", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.36 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MinFlow7
		{
			get { return _minFlow7; }
			set { _minFlow7 = value; }
		}

		/// <summary>
		/// Maximum flow for speed seven, defaulting to 0.48 kg/s and stored directly in _maxFlow7.
		/// </summary>
		[Spec(Label = "Maximum flow rate", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.48 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity MaxFlow7
		{
			get { return _maxFlow7; }
			set { _maxFlow7 = value; }
		}
	}

	public partial class TurboSetup
	{
		/// <summary>
		/// First mass flow entry for speed seven, at _massFlowRates[6][0]. It shares the
		/// seven-space Group string with the other speed-seven properties.
		/// </summary>
		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow1
		{
			get
			{
				return _massFlowRates[6][0];
			}
			set
			{
				SetFlowRate(6, 0, value, ref _speed7MassFlow1);
			}
		}

		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow2
		{
			get
			{
				return _massFlowRates[6][1];
			}
			set
			{
				// Row 6 keeps speed seven aligned with index 6 in Omega7 and NFlow7.
				SetFlowRate(6, 1, value, ref _speed7MassFlow2);
			}
		}

		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow3
		{
			get
			{
				return _massFlowRates[6][2];
			}
			set
			{
				SetFlowRate(6, 2, value, ref _speed7MassFlow3);
			}
		}

		/// <summary>
		/// Fourth entry for speed seven, at row 6, column 3.
		/// </summary>
		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow4
		{
			get
			{
				return _massFlowRates[6][3];
			}
			set
			{
				SetFlowRate(6, 3, value, ref _speed7MassFlow4);
			}
		}

		/// <summary>
		/// Fifth entry for speed seven; 7 and 5 map to _massFlowRates[6][4].
		/// </summary>
		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow5
		{
			get
			{
				return _massFlowRates[6][4];
			}
			set
			{
				SetFlowRate(6, 4, value, ref _speed7MassFlow5);
			}
		}

		/// <summary>
		/// Sixth entry for speed seven, at row 6, column 5.
		/// </summary>
		[Spec(Label = " ", Group = "       ", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Config, IsPersistent = true, QuantityName = "Mass Flow", Default = "0.0 [kg s^-1]", Min = "0.0 [kg s^-1]")]
		public Quantity Speed7MassFlow6
		{
			get
			{
				return _massFlowRates[6][5];
			}
			set
			{
				// Same pattern as the other mass flow setters: the zero-based row and column, the
				// incoming quantity, and this property's own backing field passed by reference.
				SetFlowRate(6, 5, value, ref _speed7MassFlow6);
			}
		}

	}
}
