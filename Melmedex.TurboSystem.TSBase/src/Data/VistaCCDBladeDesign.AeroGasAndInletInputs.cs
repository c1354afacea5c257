/*
 * Holds the aerodynamic, gas-property and inlet-geometry inputs of a blade design as
 * Spec-attributed properties, each backed by its own underscore field. The Spec attributes carry
 * labels, groups, defaults and limits as metadata; the setters themselves store values without
 * checking those limits. Several visible option properties also write a hidden companion spec on
 * every set (EtaPolyOpt, EtaIsenImpUserOpt, PIFUserOpt, GasModel, Stacking, D3ShrOpt), so the
 * hidden value follows the last option chosen. Assigning a hidden spec directly leaves its option
 * unchanged, and a later option assignment overwrites it. ShroudDiameterOption also reads ShrLELoc
 * at the moment it is set, so that value should be in place first.
 */
using Melmedex.TurboSystem.VistaCommonTools;
using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CCDInterface;

namespace Melmedex.TurboSystem.TSBase.Data
{
	public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
      /// <summary>
      /// Plain stored flag with no side effects; the Spec default makes the correction on when no
      /// value has been set.
      /// </summary>
      [Spec(Label = "Reynolds number correction", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
      public bool ReCorrectOpt
      {
         get
         {
            return this._reCorrectOpt;
         }
         set
         {
            this._reCorrectOpt = value;
         }
      }


      /// <summary>
      /// Plain stored flag, independent of ReCorrectOpt; both default to true through their Spec
      /// attributes.
      /// </summary>
      [Spec(Label = "Tip clearance & shroud correction", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
      public bool TipCorrectOpt
      {
         get
         {
            return this._tipCorrectOpt;
         }
         set
         {
            this._tipCorrectOpt = value;
         }
      }


      /// <summary>
      /// Hidden flag with no label. The UserEfficiencyOption setter rewrites it on every
      /// assignment, so it is true only while that option was last set to Polytropic, unless it is
      /// assigned directly afterwards.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public bool EtaPolyOpt
   {
         get
         {
            return this._etaPolyOpt;
         }
         set
         {
            this._etaPolyOpt = value;
         }
      }

      /// <summary>
      /// Select isentropic or polytropic efficiency option
      /// </summary>
      [Spec(Label = "Isentropic/Polytropic", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = VistaCCDOptionTypes.EtaUserType.Isentropic)]
      public VistaCCDOptionTypes.EtaUserType UserEfficiencyOption
      {
         get
         {
            return this._userEfficiencyOption;
         }
         // Stores the option first and then derives the hidden flag from the stored field. Setting
         // Polytropic makes EtaPolyOpt true; setting Isentropic, or any other value, makes it
         // false.
         set
         {
            this._userEfficiencyOption = value;

            // Enable/disable hidden spec controlling users spec input visibility
            this.EtaPolyOpt = (this._userEfficiencyOption == VistaCCDOptionTypes.EtaUserType.Polytropic) ? true : false;
         }
      }


      /// <summary>
      /// The 0 to 1 range is attribute metadata only. The setter stores any float it receives, so a
      /// value such as 1.2 assigned in code is kept as given.
      /// </summary>
      [Spec(Label = "Isentropic efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.792f, Min = 0.0f, Max = 1.0f)]
      public float EtaIsenUser
      {
         get
         {
            return this._etaIsenUser;
         }
         set
         {
            this._etaIsenUser = value;
         }
      }


      /// <summary>
      /// Counterpart of EtaIsenUser, paired with the polytropic choice through EtaPolyOpt. It keeps
      /// its own stored value whichever option is selected, so switching options does not reset
      /// either efficiency.
      /// </summary>
      [Spec(Label = "Polytropic efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.830f, Min = 0.0f, Max = 1.0f)]
      public float EtaPolyUser
      {
         get
         {
            return this._etaPolyUser;
         }
         set
         {
            this._etaPolyUser = value;
         }
      }

      /// <summary>
      /// Hidden flag kept in step by the ImpellerEfficiencyOption setter; true only after FromUser
      /// was the last option set.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public bool EtaIsenImpUserOpt
      {
         get 
         { 
            return this._etaIsenImpUserOpt; 
         }
         set 
         { 
            this._etaIsenImpUserOpt = value; 
         }
      }

      [Spec(Label = "Impeller isentropic efficiency calc", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = VistaCCDOptionTypes.EtaImpType.FromVane)]
      public VistaCCDOptionTypes.EtaImpType ImpellerEfficiencyOption
      {
         get
         {
            return this._impellerEfficiencyOption;
         }
         // Compares the stored option with FromUser. FromUser sets EtaIsenImpUserOpt to true;
         // FromVane, or any other value, sets it to false.
         set
         {
            this._impellerEfficiencyOption = value;

            // Enable/disable hidden spec controlling users spec input visibility
            this.EtaIsenImpUserOpt = (this._impellerEfficiencyOption == VistaCCDOptionTypes.EtaImpType.FromUser) ? true : false;
         }
      }


      /// <summary>
      /// Value paired with EtaIsenImpUserOpt. Its 0 to 1 limits, like the other efficiencies, are
      /// not enforced by the setter.
      /// </summary>
      [Spec(Label = "Impeller isentropic efficiency", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.862f, Min = 0.0f, Max = 1.0f)]
      public float EtaIsenImpUser
      {
         get
         {
            return this._etaIsenImpUser;
         }
         set
         {
            this._etaIsenImpUser = value;
         }
      }

      /// <summary>
      /// Hidden flag written by the PIFOption setter. It is true only while PIFOption was last set
      /// to User.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public bool PIFUserOpt
      {
         get 
         {
            return this._pifUserOpt; 
         }
         set 
         {
            this._pifUserOpt = value; 
         }
      }

      [Spec(Label = "Power input factor calc", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = VistaCCDOptionTypes.PIFType.Calculated)]
      public VistaCCDOptionTypes.PIFType PIFOption
      {
         get
         {
            return this._pifOption;
         }
         // Stores the option, then sets PIFUserOpt from the stored value. User gives true, while
         // Calculated or any other value gives false.
         set
         {
            this._pifOption = value;

            // Enable/disable hidden spec controlling users spec input visibility
            this.PIFUserOpt = (this._pifOption == VistaCCDOptionTypes.PIFType.User) ? true : false;
         }
      }


      /// <summary>
      /// Declares only a lower limit of 1.0 and no maximum. The default of 1.04 sits just above
      /// that floor.
      /// </summary>
      [Spec(Label = "Power input factor", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1.04f, Min = 1.0f)]
      public float PIFUser
      {
         get
         {
            return this._pifUser;
         }
         set
         {
            this._pifUser = value;
         }
      }


      /// <summary>
      /// Plain float input; the Spec gives a non-negative lower limit and a default of 1.15. The
      /// setter adds no checks.
      /// </summary>
      [Spec(Label = "Merid. velocity gradient", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1.15f, Min = 0.0f)]
      public float MerVelGrad
      {
         get
         {
            return this._merVelGrad;
         }
         set
         {
            this._merVelGrad = value;
         }
      }


      /// <summary>
      /// Plain float input with a non-negative Spec limit and a default of 0.52. The setter does
      /// not check it.
      /// </summary>
      [Spec(Label = "Relative velocity ratio", Group = "Aerodynamic inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.52f, Min = 0.0f)]
      public float RelVelRatio
      {
         get
         {
            return this._relVelRatio;
         }
         set
         {
            this._relVelRatio = value;
         }
      }
      /// <summary>
      /// Hidden persistent value with no label, default or limits in its Spec. Nothing in this
      /// class writes it except its own setter.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public float Diffloss
      {
         get
         {
            return this._diffloss;
         }
         set
         {

            this._diffloss = value;
         }
      }
      /// <summary>
      /// Hidden persistent value set up like Diffloss, with no label, default or limits, and only
      /// its own setter writes it.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public float Shrloss
      {
         get
         {
            return this._shrloss;
         }
         set
         {

            this._shrloss = value;
         }
      }

      /// <summary>
      /// Hidden integer mirror of GasModelOption, holding the enum's underlying value. It is
      /// rewritten on every option assignment.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public int GasModel
      {
         get 
         { 
            return this._gasModel; 
         }
         set 
         { 
            this._gasModel = value; 
         }
      }

      [Spec(Label = "Gas model", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = GasPropsTypes.GasModelType.Ideal)]
      public GasPropsTypes.GasModelType GasModelOption
      {
         get
         {
            return this._gasModelOption;
         }
         // Casts the stored enum to int for the hidden spec. Because the persisted integer is the
         // enum's underlying value, renumbering GasPropsTypes.GasModelType would change what
         // GasModel holds for the same choice.
         set
         {
            this._gasModelOption = value;

            // Enable/disable hidden spec controlling users spec input visibility
            this.GasModel = (int)this._gasModelOption;
         }
      }


      /// <summary>
      /// Unlike the neighbouring option properties, this setter only stores the value and updates
      /// no hidden companion spec.
      /// </summary>
      [Spec(Label = "Gas properties", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = GasPropsTypes.MaterialPropsType.Material)]
      public GasPropsTypes.MaterialPropsType MaterialPropsOption
      {
         get
         {
            return this._materialPropsOption;
         }
         set
         {
            this._materialPropsOption = value;
         }

      }

      /// <summary>
      /// Its Spec sets no Access, Usage or IsPersistent and uses Records exposure, so it is
      /// described differently from the surrounding inputs.
      /// </summary>
      [Spec(Label = "Material", Group = "Gas property inputs", Default = GasPropsTypes.MaterialNamesList.Air, Exposure = ExposureLevel.Records)]
      public GasPropsTypes.MaterialNamesList MaterialNameSelection
      {
         get
         {
            return this._materialNameSelection;
         }
         set
         {
            this._materialNameSelection = value;
         }
      }

      /// <summary>
      /// Quantity input whose default and minimum are given as unit-bearing strings in
      /// specific-heat-capacity units. The setter stores the Quantity object as assigned.
      /// </summary>
      [Spec(Label = "Gas Constant", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Specific Heat Capacity", Default = "287.053 [J kg^-1 K^-1]", Min = "0.0 [J kg^-1 K^-1]")]
      public Quantity RUser
      {
         get
         {
            return this._rUser;
         }
         set
         {
            this._rUser = value;
         }
      }

      /// <summary>
      /// Dimensionless float with a non-negative lower limit and a default of 1.4. No upper limit
      /// is declared.
      /// </summary>
      [Spec(Label = "Gamma", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1.4f, Min = 0.0f)]
      public float GammaUser
      {
         get
         {
            return this._gammaUser;
         }
         set
         {
            this._gammaUser = value;
         }
      }


      /// <summary>
      /// Stored option with no side effects; it does not switch any hidden spec.
      /// </summary>
      [Spec(Label = "Viscosity", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = GasPropsTypes.ViscosityType.Kinematic)]
      public GasPropsTypes.ViscosityType ViscosityOption
      {
         get
         {
            return this._viscosityOption;
         }
         set
         {
            this._viscosityOption = value;
         }
      }

       /// <summary>
       /// Shares the label "Kinematic viscosity" with NuUser but is marked IsPersistent = false, so
       /// its Spec does not declare it persistent while its neighbours do.
       /// </summary>
       [Spec(Label = "Kinematic viscosity", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = false, Default = VistaCCDOptionTypes.NuUserType.FromR145)]
      public VistaCCDOptionTypes.NuUserType ViscosityOptionR145
      {
         get
         {
            return this._viscosityOptionR145;
         }
         set
         {
            this._viscosityOptionR145 = value;
         }
      }

      /// <summary>
      /// Quantity in kinematic-diffusivity units with a default of 1.48e-5 m^2/s. The zero minimum
      /// is metadata only.
      /// </summary>
      [Spec(Label = "Kinematic viscosity", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Kinematic Diffusivity", Default = "1.48e-5 [m^2 s^-1]", Min = "0.0 [m^2 s^-1]")]
      public Quantity NuUser
      {
         get
         {
            return this._nuUser;
         }
         set
         {
            this._nuUser = value;
         }
      }


      /// <summary>
      /// Dynamic viscosity is stored as a separate Quantity from NuUser, and neither setter updates
      /// the other.
      /// </summary>
      [Spec(Label = "Dynamic viscosity", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Dynamic Viscosity", Default = "1.789e-5 [Pa s]", Min = "0.0 [Pa s]")]
      public Quantity MuUser
      {
         get
         {
            return this._muUser;
         }
         set
         {
            this._muUser = value;
         }
      }


      /// <summary>
      /// Quantity in pressure units; the Spec default is given in pascals and the minimum is zero.
      /// </summary>
      [Spec(Label = "Critical pressure", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Pressure", Default = "3758000.0 [Pa]", Min = "0.0 [Pa]")]
      public Quantity CriticalPressure
      {
         get
         {
            return this._criticalPressure;
         }
         set
         {
            this._criticalPressure = value;
         }
      }

      /// <summary>
      /// Quantity in temperature units with a default of 132.3 K and a zero lower limit.
      /// </summary>
      [Spec(Label = "Critical temperature", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Temperature", Default = "132.3 [K]", Min = "0.0 [K]")]
      public Quantity CriticalTemp
      {
         get
         {
            return this._criticalTemp;
         }
         set
         {
            this._criticalTemp = value;
         }
      }

      /// <summary>
      /// Quantity in specific-volume units with a default of 0.002857 m^3/kg and a zero lower
      /// limit.
      /// </summary>
      [Spec(Label = "Critical volume", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Specific Volume", Default = "0.002857 [m^3 kg^-1]", Min = "0.0 [m^3 kg^-1]")]
      public Quantity CriticalVol
      {
         get
         {
            return this._criticalVol;
         }
         set
         {
            this._criticalVol = value;
         }
      }

      /// <summary>
      /// Plain float with no Min or Max in its Spec, so negative values are not excluded even as
      /// metadata.
      /// </summary>
      [Spec(Label = "Acentric factor", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.033f)]
      public float Acentric
      {
         get
         {
            return this._acentric;
         }
         set
         {
            this._acentric = value;
         }
      }

      /// <summary>
      /// Lower temperature limit of Cp range A; the Spec gives no unit. Nothing in the setters
      /// keeps Cp_Amin below Cp_Amax.
      /// </summary>
      [Spec(Label = "Cp RangeA min temp", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 100f, Min = 0.0f)]
      public float Cp_Amin
      {
         get
         {
            return this._cpAmin;
         }
         set
         {
            this._cpAmin = value;
         }
      }

      /// <summary>
      /// Upper temperature limit of range A, with a default of 1000. Like Cp_Amin it is stored as
      /// float, unlike the range coefficients.
      /// </summary>
      [Spec(Label = "Cp RangeA max temp", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1000f, Min = 0.0f)]
      public float Cp_Amax
      {
         get
         {
            return this._cpAmax;
         }
         set
         {
            this._cpAmax = value;
         }
      }

      /// <summary>
      /// First of eight range A coefficients, labelled coeff 0 through coeff 7. Each is a separate
      /// double property with its own Spec default and no limits.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 0", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1161.482d)]
      public double Cp_A0
      {
         get
         {
            return this._cpA0;
         }
         set
         {
            this._cpA0 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 1, stored independently of the other coefficients.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 1", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -2.368819d)]
      public double Cp_A1
      {
         get
         {
            return this._cpA1;
         }
         set
         {
            this._cpA1 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 2; the setter stores it without checks.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 2", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.01485511d)]
      public double Cp_A2
      {
         get
         {
            return this._cpA2;
         }
         set
         {
            this._cpA2 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 3, written only through its own setter.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 3", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -5.034909e-05d)]
      public double Cp_A3
      {
         get
         {
            return this._cpA3;
         }
         set
         {
            this._cpA3 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 4, with no limits declared in its Spec.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 4", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 9.928569e-08d)]
      public double Cp_A4
      {
         get
         {
            return this._cpA4;
         }
         set
         {
            this._cpA4 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 5, stored as a plain double.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 5", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -1.111097e-10d)]
      public double Cp_A5
      {
         get
         {
            return this._cpA5;
         }
         set
         {
            this._cpA5 = value;
         }
      }

      /// <summary>
      /// Range A coefficient 6, with no side effects on set.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 6", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 6.540196e-14d)]
      public double Cp_A6
      {
         get
         {
            return this._cpA6;
         }
         set
         {
            this._cpA6 = value;
         }
      }

      /// <summary>
      /// Last range A coefficient, index 7.
      /// </summary>
      [Spec(Label = "Cp Range A coeff 7", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -1.573588e-17d)]
      public double Cp_A7
      {
         get
         {
            return this._cpA7;
         }
         set
         {
            this._cpA7 = value;
         }
      }

      /// <summary>
      /// Upper temperature limit of Cp range B, with a default of 5000 and a zero minimum. It is
      /// stored as float like the range A limits.
      /// </summary>
      [Spec(Label = "Cp RangeB max temp", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 5000f, Min = 0.0f)]
      public float Cp_Bmax
      {
         get
         {
            return this._cpBmax;
         }
         set
         {
            this._cpBmax = value;
         }
      }

      /// <summary>
      /// First of eight range B coefficients, labelled coeff 0 through coeff 7. Like range A, each
      /// is a plain double with no limits.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 0", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -7069.814d)]
      public double Cp_B0
      {
         get
         {
            return this._cpB0;
         }
         set
         {
            this._cpB0 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 1, stored independently of the others.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 1", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 33.70605d)]
      public double Cp_B1
      {
         get
         {
            return this._cpB1;
         }
         set
         {
            this._cpB1 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 2; the setter stores it without checks.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 2", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -0.0581276d)]
      public double Cp_B2
      {
         get
         {
            return this._cpB2;
         }
         set
         {
            this._cpB2 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 3, written only through its own setter.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 3", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 5.421615e-05d)]
      public double Cp_B3
      {
         get
         {
            return this._cpB3;
         }
         set
         {
            this._cpB3 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 4, with no limits declared in its Spec.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 4", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -2.936679e-08d)]
      public double Cp_B4
      {
         get
         {
            return this._cpB4;
         }
         set
         {
            this._cpB4 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 5, stored as a plain double.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 5", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 9.237533e-12d)]
      public double Cp_B5
      {
         get
         {
            return this._cpB5;
         }
         set
         {
            this._cpB5 = value;
         }
      }

      /// <summary>
      /// Range B coefficient 6, with no side effects on set.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 6", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = -1.565553e-15d)]
      public double Cp_B6
      {
         get
         {
            return this._cpB6;
         }
         set
         {
            this._cpB6 = value;
         }
      }

      /// <summary>
      /// Last range B coefficient, index 7.
      /// </summary>
      [Spec(Label = "Cp Range B coeff 7", Group = "Gas property inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = 1.112335e-19d)]
      public double Cp_B7
      {
         get
         {
            return this._cpB7;
         }
         set
         {
            this._cpB7 = value;
         }
      }

      /// <summary>
      /// Length Quantity with a default of 30 mm and a zero minimum. The setter does not compare it
      /// with D3ShrUser.
      /// </summary>
      [Spec(Label = "Hub inlet diameter", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Length", Default = "30.0 [mm]", Min = "0.0 [mm]")]
      public Quantity D3Hub
      {
         get
         {
            return this._d3Hub;
         }
         set
         {
            this._d3Hub = value;
         }
      }

      /// <summary>
      /// Hidden integer mirror of StackingOption, holding the enum's underlying value, so it
      /// changes if StackingType is renumbered.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public int Stacking
      {
         get 
         { 
            return this._stacking; 
         }
         set
         {
            this._stacking = value;
         }
      }

      [Spec(Label = "Stacking", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = VistaCCDOptionTypes.StackingType.Trailing)]
      public VistaCCDOptionTypes.StackingType StackingOption
      {
         get
         {
            return this._stackingOption;
         }
         // Stores the option and then casts it to int for the hidden Stacking spec. Writing
         // Stacking directly afterwards would leave the two out of step until the option is set
         // again.
         set
         {
            this._stackingOption = value;
            
            // Enable/disable hidden spec controlling users spec input visibility
            this.Stacking = (int)this._stackingOption;
         }
      }

      /// <summary>
      /// Angle Quantity limited to between -90 and 90 degrees by metadata only, with a default of
      /// 35 degrees at the hub.
      /// </summary>
      [Spec(Label = "Hub vane inlet angle", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Angle", Default = "35.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
      public Quantity BetaBlade3HubUser
      {
         get
         {
            return this._betaBlade3HubUser;
         }
         set
         {
            this._betaBlade3HubUser = value;
         }
      }

      /// <summary>
      /// Length Quantity with a default of 1.8 mm, thicker than the ThkShr default of 0.5 mm.
      /// </summary>
      [Spec(Label = "Hub vane normal thickness", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Length", Default = "1.8 [mm]", Min = "0.0 [mm]")]
      public Quantity ThkHub
      {
         get
         {
            return this._thkHub;
         }
         set
         {
            this._thkHub = value;
         }
      }

      /// <summary>
      /// Hidden integer code written by the ShroudDiameterOption setter. Unlike GasModel and
      /// Stacking it is not a cast of the enum: codes 0, 1 and 2 are assigned explicitly per case.
      /// </summary>
      [Spec(Access = SpecAccess.ReadWrite, Usage = (SpecUsage)2, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
      public int D3ShrOpt
      {
         get 
         { 
            return this._d3ShrOpt; 
         }
         set 
         { 
            this._d3ShrOpt = value; 
         }
      }
      [Spec(Label = "Shroud diameter calc", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, Default = VistaCCDOptionTypes.ShroudDiameterType.ScaleByMeridVelRatio)]
      public VistaCCDOptionTypes.ShroudDiameterType ShroudDiameterOption
      {
         get
         {
            return this._shroudDiameterOption;
         }
         // Maps the option to D3ShrOpt: FixedAtOutlet gives 0, ScaleByMeridVelRatio gives 1, and
         // any other value gives 2. When ShrLELoc is positive it is instead forced back to
         // ScaleByMeridVelRatio and so ends with 1.
         set
         {
            this._shroudDiameterOption = value;

            // Enable/disable hidden spec controlling users spec input visibility
            switch (this._shroudDiameterOption)
            {
               case VistaCCDOptionTypes.ShroudDiameterType.FixedAtOutlet:
                  this.D3ShrOpt = 0;
                  break;
               case VistaCCDOptionTypes.ShroudDiameterType.ScaleByMeridVelRatio:
                  this.D3ShrOpt = 1;
                  break;
               default:
                  // ShrLELoc is read only at the moment of assignment. With ShrLELoc = 0.3 the
                  // option becomes ScaleByMeridVelRatio and D3ShrOpt becomes 1; with 0 the option
                  // is kept and D3ShrOpt becomes 2. A later change to ShrLELoc does not re-run
                  // this check.
                  if (this.ShrLELoc > 0d)
                  {
                     // Assigns through the property, not the field, so the setter runs again and
                     // takes the ScaleByMeridVelRatio case. That sets D3ShrOpt to 1 and ends the
                     // recursion after one extra call.
                     this.ShroudDiameterOption = VistaCCDOptionTypes.ShroudDiameterType.ScaleByMeridVelRatio;
                  }
                  else
                  {
                     this.D3ShrOpt = 2;
                  }
                  break;
            }
         }
      }


      /// <summary>
      /// Length Quantity with a default of 70 mm. The setter keeps it whatever ShroudDiameterOption
      /// is, so it keeps its value when another calculation option is chosen.
      /// </summary>
      [Spec(Label = "Shroud inlet diameter", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Length", Default = "70.0 [mm]", Min = "0.0 [mm]")]
      public Quantity D3ShrUser
      {
         get
         {
            return this._d3ShrUser;
         }
         set
         {
            this._d3ShrUser = value;
         }
      }


      /// <summary>
      /// Angle Quantity limited to between -90 and 90 degrees by metadata, with a default of 60
      /// degrees, larger than the hub default of 35.
      /// </summary>
      [Spec(Label = "Shroud vane inlet angle", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Angle", Default = "60.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
      public Quantity BetaBlade3ShrUser
      {
         get
         {
            return this._betaBlade3ShrUser;
         }
         set
         {
            this._betaBlade3ShrUser = value;
         }
      }


      /// <summary>
      /// Length Quantity with a default of 0.5 mm and a zero minimum. The setter stores it without
      /// comparing it with ThkHub.
      /// </summary>
      [Spec(Label = "Shroud vane normal thickness", Group = "Geometry inputs", Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Length", Default = "0.5 [mm]", Min = "0.0 [mm]")]
      public Quantity ThkShr
      {
         get
         {
            return this._thkShr;
         }
         set
         {
            this._thkShr = value;
         }
      }
	}
}
