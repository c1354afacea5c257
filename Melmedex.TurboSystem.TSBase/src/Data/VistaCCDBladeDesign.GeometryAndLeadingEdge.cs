/*
 * Holds the inputs, efficiencies, derived gas properties, leading-edge results and impeller-exit
 * values of a VistaCCD blade design as Spec-attributed properties, each backed by a private field.
 * Most accessors only store and return their field. A few option setters also write a dependent
 * value: a loss term, a roughness figure or an on/off flag. Assigning the option is therefore what
 * keeps that value in step with it. The ShrLELoc setter can also switch the shroud diameter option
 * and post a warning. Defaults and limits are declared only in the Spec attributes, and no setter
 * here checks a value against them.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Units;
    using Melmedex.Core.Locale;
    using Melmedex.TurboSystem.CCDInterface;
    using Melmedex.TurboSystem.VistaCommonTools;

    #region Turbo VistaCCD Blade design input data

    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        #region Geometry inputs

        // Leading edge location on the shroud as fraction of impeller tip radius 
        [Spec(Label = "Leading edge location on shroud %M", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = (float)0.0, Min = (float)0.0, Max = (float)80.0)]
        public float ShrLELoc { 
            // Returns the stored location as it was assigned. The 0 to 80 range in the Spec is not
            // applied in these accessors, so a value outside it passes through unchanged.
            get 
            { 
                return _shrLELoc; 
            }
            set
            {
                 // The new location is stored before the compatibility test, so the test reads the
                 // value just assigned. A value of exactly zero, or anything below it, leaves the
                 // shroud diameter option untouched.
                 _shrLELoc = value;
                // The switch happens only when both conditions hold. For example, ShrLELoc = 20
                // with OptimisedDiameter moves the option to BladeInletRelativeFlow, while 20 with
                // any other option changes nothing. Setting the location back to 0 later does not
                // restore the earlier option.
                if (_shrLELoc > 0.0 && _shroudDiameterOption == VistaCCDOptionTypes.ShroudDiameterType.OptimisedDiameter)
                {
                    // The test above reads the _shroudDiameterOption field directly, but the
                    // switch goes through the ShroudDiameterOption property. Whatever that
                    // property's setter does therefore also runs as part of assigning ShrLELoc.
                    ShroudDiameterOption = VistaCCDOptionTypes.ShroudDiameterType.BladeInletRelativeFlow;
                    // The warning is posted after the option has already been changed, so it
                    // reports a switch that has taken effect. It is raised on each assignment for
                    // which the test above holds.
                    ErrorMessage.showMessage(MessageType.Warning, "VistaCCD",
                        Message.Format("The 'Optimise diameter' option for the inducer shroud diameter calculation is not compatible with the relocated leading edge.\nThe inducer shroud diameter calculation has been switched to 'vane inlet angle'."));
                }
            } 
        }

        //Leading edge normal to hub
        [Spec(Label = "Leading edge normal to hub", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = (bool)false)]
        public bool NormalToHubLE { 
            get 
            { 
                return _normalToHubLE; 
            }
            set
            {
                // Plain storage. No other property here is updated when this flag changes, and it
                // does not interact with the leading-edge location or inclination values.
                _normalToHubLE = value;
            }
        }

        //User-specify leading edge inclination to Radial
        [Spec(Label = "Leading edge inclination to radial", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, QuantityName = "Angle", Default = "0.0 [degree]", Min = "0.0 [degree]", Max = "90.0 [degree]", DeprecatedAlias="Lambda3")]
        public Quantity LEInclinationUser
        {
            get
            {
                return _leInclinationUser;
            }
            set
            {
                // Stores the Quantity exactly as given, with no unit conversion and no check
                // against the 0 to 90 degree limits declared in its Spec. It is a separate field
                // from the read-only LEInclination further down.
                _leInclinationUser = value;
            }
        }

        //Diffuser type
        [Spec(Label = "Diffuser type", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default =VistaCCDOptionTypes.DiffuserType.AxialVaneless)]     
        public VistaCCDOptionTypes.DiffuserType Diffuser { 
            get 
            { 
                return _diffuser;
            }
            set
            {               
                // The type is stored before the loss update, so the comparisons below read the new
                // diffuser type.
                _diffuser = value;
                // The two ifs test mutually exclusive values. AxialVaneless writes Diffloss = 0.0,
                // TruncatedRadialVanes writes Diffloss = 0.01, and any other DiffuserType leaves
                // Diffloss at whatever it held before. Each assignment to Diffuser overwrites
                // Diffloss, even when the type is set to its current value, so a Diffloss assigned
                // earlier is replaced.
                if (_diffuser == VistaCCDOptionTypes.DiffuserType.AxialVaneless)
                {
                    Diffloss = 0.0f;                   
                }
                if (_diffuser == VistaCCDOptionTypes.DiffuserType.TruncatedRadialVanes)
                {
                    Diffloss = 0.01f;                  
                }
            }
        }

        //Impeller type
        [Spec(Label = "Impeller type", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = VistaCommonTypes.ImpellerType.Unshrouded)]        
        public VistaCommonTypes.ImpellerType Impeller { 
            get 
            { 
                return _impeller;
            }
            set
            {                
                // The impeller type is stored first so the tests below see the new value.
                _impeller = value;
                // This mirrors the diffuser rule. Unshrouded writes Shrloss = 0.0, Shrouded writes
                // Shrloss = 0.01, and a type matching neither keeps the previous Shrloss. A
                // hand-set Shrloss survives only until Impeller is assigned again.
                if (_impeller == VistaCommonTypes.ImpellerType.Unshrouded)
                {
                    Shrloss = 0.0f;                    
                }
                if (_impeller == VistaCommonTypes.ImpellerType.Shrouded)
                {
                    Shrloss = 0.01f;                  
                }
            }
        }

        //User-specified clearance
        [Spec(Access = SpecAccess.Protected, Usage = SpecUsage.Optional, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public bool ClearUserOpt { 
            // Hidden, Protected flag that the ClearanceOption setter rewrites on every assignment.
            // Assigning ClearUserOpt directly does not change ClearanceOption, so the two can
            // disagree until the option is set again.
            get 
            { 
                return _clearUserOpt; 
            }
            set
            {                
                _clearUserOpt = value;
            }
        }

        //Axial tip clearance option
        [Spec(Label = "Axial tip clearance", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = VistaCommonTypes.ClearanceType.CalculatedByRatio)]
        public VistaCommonTypes.ClearanceType ClearanceOption { 
            get 
            { 
                return _clearanceOption; 
            }
            set
            {            
                _clearanceOption = value;
                // The flag becomes true only for ClearanceType.Specified. The default
                // CalculatedByRatio, and any other clearance type, sets it to false.
                ClearUserOpt = (_clearanceOption == VistaCommonTypes.ClearanceType.Specified) ? true : false;
            }
        }

        //Tip clearance ratio
        [Spec(Label = "Tip clearance ratio", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = 0.02F, Min = 0.0F, Max = 1.0F)]
        public float ClearRatioUser { 
            get 
            { 
                // Returns the stored ratio. The Spec declares 0 to 1 with a default of 0.02, but
                // the accessor itself accepts any float.
                return _clearRatioUser; 
            }
            set
            {                
                // No other property is recalculated here. In particular, the read-only ClearRatio
                // in the derived-quantities group is a separate field and is not written by this
                // setter.
                _clearRatioUser = value;               
            }
        }

        //Tip Clearance (User specified)
        [Spec(Label = "Tip clearance", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, QuantityName = "Length", Default = "0.0 [mm]", Min = "0.0 [mm]")]
        public Quantity ClearUser { 
            get 
            { 
                return _clearUser; 
            }
            set
            {                
                // A length Quantity whose Spec gives only a lower bound of 0 mm and no upper
                // bound. The setter stores it as passed, including negative lengths or a different
                // length unit.
                _clearUser = value;               
            }
        }

        //Impeller axial length as a ratio with respect to the inlet tip radius
        [Spec(Label = "User-specified impeller length ratio", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = (bool)false)]
        public bool ImpellerLengthUserOpt { 
            // Unlike the hidden ClearUserOpt, this flag is user-visible and required. The
            // ImpellerLengthOption setter still overwrites it on every assignment, so a value set
            // here directly holds only until the option is assigned next.
            get 
            { 
                return _impellerLengthUserOpt; 
            }
            set
            {               
                _impellerLengthUserOpt = value;
            }
        }
        /// <summary>
        /// Selects how the impeller axial length ratio is obtained. Its setter derives
        /// ImpellerLengthUserOpt, so this option, not the flag, decides the flag's value after each
        /// assignment.
        /// </summary>
        [Spec(Label = "Impeller length ratio", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = VistaCommonTypes.ImpellerLengthType.CalculatedAutomatically)]
            
        public VistaCommonTypes.ImpellerLengthType ImpellerLengthOption { 
            get 
            { 
                return _impellerLengthOption; 
            }
            set
            {                
                _impellerLengthOption = value;
                // Specified sets the flag to true. Every other length type, including the default
                // CalculatedAutomatically, sets it to false.
                ImpellerLengthUserOpt = (_impellerLengthOption == VistaCommonTypes.ImpellerLengthType.Specified) ? true : false;               
            }
        }

        //Impeller axial length as a ratio with respect to the inlet tip radius
        [Spec(Label = "Axial length ratio", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = (float)0.35, Min = (float)0.05)]
        public float ImpellerLength { 
            get 
            { 
                // Returns the stored ratio. Its Spec gives a minimum of 0.05, a default of 0.35
                // and no maximum.
                return _impellerLength; 
            }
            set
            {                
                // Stored without checking the 0.05 minimum, so a direct assignment of 0 or a
                // negative value is kept as given.
                _impellerLength = value;
            }
        }

        //Roughness
        [Spec(Access = SpecAccess.Protected, Usage = SpecUsage.Optional, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public float Roughness { 
            // Hidden value written by the SurfaceFinish setter. A finish other than Smooth or
            // Standard leaves the last written Roughness in place.
            get 
            { 
                return _roughness; 
            }
            set
            {                
                _roughness = value;
            }
        }

        //Surface Finish 
        [Spec(Label = "Surface roughness", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = VistaCommonTypes.RoughnessType.Smooth)]     
        public VistaCommonTypes.RoughnessType SurfaceFinish { 
            get 
            { 
                return _surfaceFinish; 
            }
            set
            {                
                // The finish is stored first so the tests below compare against the new value.
                _surfaceFinish = value;
                // Smooth and Standard each map to one fixed Roughness constant, and the two tests
                // are exclusive. Any other RoughnessType keeps the previous Roughness. A Roughness
                // assigned directly is replaced on the next SurfaceFinish assignment that matches
                // either case.
                if (_surfaceFinish == VistaCommonTypes.RoughnessType.Smooth)
                {
                    Roughness = 0.0000016F;
                }
                if (_surfaceFinish == VistaCommonTypes.RoughnessType.Standard)
                {
                    Roughness = 0.0000063F;
                }
            }
        }

        //Main vanes
        [Spec(Label = "Main vanes", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = 9, Min = 2)]        
        public int NMain { 
            get 
            { 
                // The Spec minimum of 2 and default of 9 are not enforced here. A count below 2 is
                // stored and returned unchanged.
                return _nMain; 
            }
            set
            {                
                _nMain = value;
            }
        }

        //Intervanes
        [Spec(Label = "Intervanes", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, Default = 9, Min = 0)]
        public int NSplit { 
            get 
            { 
                // The Spec allows zero intervanes. The count is stored independently of NMain, so
                // nothing in these accessors ties it to the number of main vanes.
                return _nSplit; 
            }
            set
            {                
                _nSplit = value;
            }
        }        

        //Blade angle leading at impeller outlet
        [Spec(Label = "Backsweep angle", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, QuantityName = "Angle", Default = "45.0 [degree]", Min = "-90.0 [degree]", Max = "90.0 [degree]")]
        public Quantity BetaBlade5
        {
            get
            {
                // The Spec range for this angle is symmetric, from -90 to 90 degrees, so negative
                // values are allowed. The default is 45 degrees, and the getter returns the
                // Quantity as stored.
                return _betaBlade5;
            }
            set
            {                
                _betaBlade5 = value;
            }
        }

        /// <summary>
        /// The rake angle's Spec allows 0 to 90 degrees with a default of 30. Its accessors do
        /// plain storage and update no other property.
        /// </summary>
        [Spec(Label = "Rake angle", Group = "Geometry inputs",
            Access = SpecAccess.User, Usage = SpecUsage.Required, IsPersistent = true, QuantityName = "Angle", Default = "30.0 [degree]", Min = "0.0 [degree]", Max = "90.0 [degree]")]
        public Quantity RakeAngle
        {
            get
            {
                return _rakeAngle;
            }
            set
            {               
                _rakeAngle = value;
            }
        }

        

        /// <summary>
        /// Hidden, Protected integer whose Spec gives no label, default or limits. It is stored and
        /// returned as given.
        /// </summary>
        [Spec(Access = SpecAccess.Protected, Usage = SpecUsage.Optional, IsPersistent = true, Exposure = ExposureLevel.Hidden)]  
        public int nSpan { 
            get 
            { 
                return _nspan; 
            }
            set
            {                
                _nspan = value;
            }
        }

        #endregion

        #region Efficiencies

        //Stage isentropic Efficiency    
        [Spec(Label = "Stage isentropic efficiency", Group = "Efficiencies",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float EtaIsen { 
            get 
            { 
                // ReadOnly is declared only in the Spec. The setter below is public and stores any
                // float, including values above 1 or below 0, without checking.
                return _etaIsen; 
            }
            set
            {               
                _etaIsen = value;
            }
        }

        //Stage polytropic Efficiency
        [Spec(Label = "Stage polytropic efficiency", Group = "Efficiencies",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float EtaPoly { 
            get 
            { 
                // Same pattern as EtaIsen. The stage polytropic value has its own field, and
                // nothing here derives it from the isentropic value or checks it against that
                // value.
                return _etaPoly; 
            }
            set
            {               
                _etaPoly = value;
            }
        }

        //Impeller isentropic Efficiency   
        [Spec(Label = "Impeller isentropic efficiency", Group = "Efficiencies",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float EtaIsenImp { 
            get 
            { 
                // The impeller efficiencies are stored apart from the stage efficiencies.
                // Assigning one group does not update the other.
                return _etaIsenImp; 
            }
            set
            {                
                _etaIsenImp = value;
            }
        }

        //Impeller polytropic Efficiency
        [Spec(Label = "Impeller polytropic efficiency", Group = "Efficiencies",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]
        public float EtaPolyImp { 
            get 
            { 
                // Plain float storage. No relation to EtaIsenImp is kept in these accessors.
                return _etaPolyImp; 
            }
            set
            {                
                _etaPolyImp = value;
            }
        }

        #endregion

        #region Derived quantities

        //RGas
        [Spec(Label = "Gas Constant", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Specific Heat Capacity")]     
        public Quantity RGas { 
            get 
            { 
                // The Quantity is tagged in the Spec with the Specific Heat Capacity quantity
                // name. The accessor returns it as stored, with no unit conversion.
                return _rGas; 
            }
            set
            {                
                _rGas = value;
            }
        }

        //Gamma
        [Spec(Label = "Gamma", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)] 
        public float Gamma { 
            get 
            { 
                // A plain float with no Spec range. Zero or negative values are stored unchanged.
                return _gamma; 
            }
            set
            {                
                _gamma = value;
            }
        }

        //Nu
        [Spec(Label = "Kinematic viscosity", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Kinematic Diffusivity")]
        public Quantity Nu { 
            get 
            { 
                // Kinematic viscosity (Nu) and dynamic viscosity (Mu) are held in separate fields.
                // Setting one does not update the other, so any caller that changes one must set
                // the other to keep them consistent.
                return _nu;
            }
            set
            {                
                _nu = value;
            }
        }

        //Mu
        [Spec(Label = "Dynamic viscosity", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Dynamic Viscosity")]
        public Quantity Mu { 
            get 
            { 
                // Dynamic viscosity Quantity, stored and returned as given. No relation to Nu is
                // applied here.
                return _mu; 
            }
            set
            {               
                _mu = value;
            }
        }

        //PIF
        [Spec(Label = "Power input factor", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float PIF { 
            get 
            { 
                // A plain float with no Spec default or limits. It is stored and returned without
                // checking.
                return _pif; 
            }
            set
            {               
                _pif = value;
            }
        }

        //Axial clearance ratio
        [Spec(Label = "Axial clearance ratio", Group = "Derived quantities",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float ClearRatio { 
            get 
            { 
                // Read-only result kept apart from ClearRatioUser. The two are different fields,
                // and no setter in this class copies one into the other.
                return _clearRatio; 
            }
            set
            {                
                _clearRatio = value;
            }
        }

        #endregion

        #region Leading edge

        //Vm3
        [Spec(Label = "Vm ratio", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true)]     
        public float VmRatioLE { 
            get 
            { 
                // Unitless float ratio. Its Spec is marked ReadOnly, but the setter is public and
                // stores any value.
                return _vmRatioLE; 
            }
            set
            {                
                _vmRatioLE = value;
            }
        }

        //V3w
        [Spec(Label = "Vw ratio", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, DeprecatedAlias = "Vw3Ratio")] 
        public float VwRatioLE { 
            get 
            { 
                // Companion to VmRatioLE, also stored as a plain float. The two ratios are
                // independent fields.
                return _vwRatioLE; 
            }
            set
            {                
                _vwRatioLE = value;
            }
        }

        //M3rms
        [Spec(Label = "RMS Mach number", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, DeprecatedAlias = "M3rms")]     
        public float MrmsLE { 
            get 
            { 
                // The RMS Mach number is a plain float, while the RMS velocity below is a Quantity
                // with the Velocity quantity name. Mach values in this group carry no unit.
                return _mrmsLE; 
            }
            set
            {                
                _mrmsLE = value;
            }
        }

        //V3rms
        [Spec(Label = "RMS absolute velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity", DeprecatedAlias = "V3rms")]     
        public Quantity VrmsLE { 
            get 
            { 
                // Velocity Quantity stored as given. No relation to MrmsLE is enforced in these
                // accessors.
                return _vrmsLE; 
            }
            set
            {               
                _vrmsLE = value;
            }
        }

        //A3
        [Spec(Label = "Throat area", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true,QuantityName = "Area", DeprecatedAlias = "ThroatArea")]    
        public Quantity ThroatAreaLE { 
            get 
            { 
                // Area Quantity returned exactly as stored.
                return _throatAreaLE; 
            }
            set
            {                
                _throatAreaLE = value;
            }
        }
       

        //H03
        [Spec(Label = "Stagnation enthalpy", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Specific Enthalpy", DeprecatedAlias = "H03")]     
        public Quantity H0LE { 
            get 
            { 
                // Specific enthalpy Quantity. It is stored without conversion, independently of
                // the entropy value below.
                return _h0LE; 
            }
            set
            {               
                _h0LE = value;
            }
        }

        //S3
        [Spec(Label = "Specific entropy", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Specific Entropy", DeprecatedAlias = "S3")]     
        public Quantity SLE { 
            get 
            { 
                // Specific entropy Quantity, stored and returned unchanged.
                return _sLE; 
            }
            set
            {               
                _sLE = value;
            }
        }

        //Leading edge inclination to radial
        [Spec(Label = "Angle of inclination", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle")]    
        public Quantity LEInclination
        {
            get
            {
                // A read-only result held in its own field. Assigning LEInclinationUser does not
                // change it, and assigning it does not change the user value.
                return _leInclination;
            }
            set
            {                
                _leInclination = value;
            }
        }

        //D3hub
        [Spec(Label = "Hub diameter", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Length")]     
        public Quantity DLEhub { 
            get 
            { 
                // The hub, RMS and shroud groups each hold the same seven values: diameter, whirl
                // velocity, meridional velocity, relative Mach number, relative flow angle,
                // incidence and blade angle. Each group is stored independently, and nothing here
                // keeps the three groups consistent.
                return _dLEhub; 
            }
            set
            {                
                _dLEhub = value;
            }
        }

        //Vw3hub
        [Spec(Label = "Hub whirl velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity", DeprecatedAlias = "Vw3hub")]     
        public Quantity VwLEhub { 
            get 
            { 
                // Hub whirl velocity Quantity, stored as given.
                return _vwLEhub; 
            }
            set
            {                
                _vwLEhub = value;
            }
        }

        //Vm3hub        
        [Spec(Label = "Hub meridional velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity")]     
        public Quantity VmLEhub { 
            get 
            { 
                // Hub meridional velocity Quantity. It is not combined with the whirl velocity in
                // these accessors.
                return _vmLEhub; 
            }
            set
            {                
                _vmLEhub = value;
            }
        }

        //M3relhub
        [Spec(Label = "Hub relative Mach number", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, DeprecatedAlias = "M3relhub")]     
        public float MrelLEhub { 
            get 
            { 
                // As in the other groups, the relative Mach number is a plain float, while the
                // angles and velocities are Quantity values.
                return _mrelLEhub; 
            }
            set
            {               
                _mrelLEhub = value;
            }
        }

        //Beta3hub
        [Spec(Label = "Hub relative flow angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "Beta3hub")]     
        public Quantity BetaLEhub { 
            get 
            { 
                // Hub relative flow angle, stored in its own field. The hub incidence below is
                // also stored, not computed from this angle and the blade angle.
                return _betaLEhub; 
            }
            set
            {                
                _betaLEhub = value;
            }
        }

        //HubInc
        [Spec(Label = "Hub incidence", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "IncHub")]     
        public Quantity IncLEhub { 
            get 
            { 
                // A stored Quantity. Changing BetaLEhub or BetaBladeLEhub does not update it.
                return _incLEhub; 
            }
            set
            {               
                _incLEhub = value;
            }
        }

        //Blade Angle hub    
        [Spec(Label = "Hub blade angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "BetaBlade3hub")]     
        public Quantity BetaBladeLEhub { 
            get 
            { 
                // Hub blade angle Quantity, returned as stored.
                return _betaBladeLEhub; 
            }
            set
            {                
                _betaBladeLEhub = value;
            }
        }

        //D3rms
        [Spec(Label = "RMS diameter", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Length", DeprecatedAlias = "D3rms")]    
        public Quantity DLErms { 
            get 
            { 
                // RMS diameter of the leading edge. It is kept separate from DLEhub and DLEshr,
                // and no ordering between the three diameters is checked here.
                return _dLErms; 
            }
            set
            {                
                _dLErms = value;
            }
        }

        //Vw3rms
        [Spec(Label = "RMS whirl velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity", DeprecatedAlias = "Vw3rms")]    
        public Quantity VwLErms { 
            get 
            { 
                // RMS whirl velocity Quantity, stored as given.
                return _vwLErms; 
            }
            set
            {                
                _vwLErms = value;
            }
        }

        //Vm3rms
        [Spec(Label = "RMS meridional velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity")]   
        public Quantity VmLErms { 
            get 
            { 
                // RMS meridional velocity Quantity, independent of VrmsLE in these accessors.
                return _vmLErms; 
            }
            set
            {                
                _vmLErms = value;
            }
        }

        //M3relrms
        [Spec(Label = "RMS relative Mach number", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, DeprecatedAlias = "M3relrms")]     
        public float MrelLErms { 
            get 
            { 
                // Relative Mach number at the RMS diameter, stored as a unitless float.
                return _mrelLErms; 
            }
            set
            {                
                _mrelLErms = value;
            }
        }

        //Beta3rms
        [Spec(Label = "RMS relative flow angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "Beta3rms")]     
        public Quantity BetaLErms { 
            get 
            { 
                // RMS relative flow angle, stored as given.
                return _betaLErms; 
            }
            set
            {               
                _betaLErms = value;
            }
        }

        //RMSInc
        [Spec(Label = "RMS incidence", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "IncRms")]     
        public Quantity IncLErms { 
            get 
            { 
                // A stored Quantity, not derived here from the flow and blade angles.
                return _incLErms; 
            }
            set
            {                
                _incLErms = value;
            }
        }

        //Blade angle rms
        [Spec(Label = "RMS blade angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "BetaBlade3rms")]     
        public Quantity BetaBladeLErms { 
            get 
            { 
                // RMS blade angle Quantity, returned as stored.
                return _betaBladeLErms; 
            }
            set
            {                
                _betaBladeLErms = value;
            }
        }

        //D3shr
        [Spec(Label = "Shroud diameter", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Length", DeprecatedAlias = "D3shr")]     
        public Quantity DLEshr { 
            get 
            { 
                // Shroud diameter at the leading edge, stored as given. Nothing in the ShrLELoc
                // setter reads or writes it.
                return _dLEshr; 
            }
            set
            {                
                _dLEshr = value;
            }
        }

        //Vw3shr
        [Spec(Label = "Shroud whirl velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity", DeprecatedAlias = "Vw3shr")]     
        public Quantity VwLEshr { 
            get 
            { 
                // Shroud whirl velocity Quantity, stored unchanged.
                return _vwLEshr; 
            }
            set
            {               
                _vwLEshr = value;
            }
        }

        //Vm3shr
        [Spec(Label = "Shroud meridional velocity", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Velocity")]     
        public Quantity VmLEshr { 
            get 
            { 
                // Shroud meridional velocity Quantity, stored unchanged.
                return _vmLEshr; 
            }
            set
            {                
                _vmLEshr = value;
            }
        }

        //M3relshr
        [Spec(Label = "Shroud relative Mach number", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, DeprecatedAlias = "M3relshr")]    
        public float MrelLEshr { 
            get 
            { 
                // Shroud relative Mach number as a unitless float. No range is declared in its
                // Spec.
                return _mrelLEshr; 
            }
            set
            {                 
                _mrelLEshr = value;
            }
        }

        //Beta3shr
        [Spec(Label = "Shroud relative flow angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "Beta3shr")]    
        public Quantity BetaLEshr { 
            get 
            { 
                // Shroud relative flow angle, stored as given.
                return _betaLEshr; 
            }
            set
            {                
                _betaLEshr = value;
            }
        }

        //ShrInc
        [Spec(Label = "Shroud incidence", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "IncShr")]     
        public Quantity IncLEshr { 
            get 
            { 
                // Shroud incidence, stored in its own field rather than computed from the shroud
                // flow and blade angles.
                return _incLEshr; 
            }
            set
            {                
                _incLEshr = value;
            }
        }

        //Blade angle shroud
        [Spec(Label = "Shroud blade angle", Group = "Leading edge",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Angle", DeprecatedAlias = "BetaBlade3shr")]     
        public Quantity BetaBladeLEshr { 
            get 
            { 
                // Shroud blade angle Quantity, returned as stored.
                return _betaBladeLEshr; 
            }
            set
            {                
                _betaBladeLEshr = value;
            }
        }
        #endregion // LE

        #region Impeller exit

        //D5
        [Spec(Label = "Tip diameter", Group = "Impeller exit",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Length")]     
        public Quantity D5 { 
            get 
            { 
                // Tip diameter Quantity, stored as given. No relation to the leading-edge
                // diameters is applied in these accessors.
                return _d5; 
            }
            set
            {                
                _d5 = value;
            }
        }

        //b5
        [Spec(Label = "Tip width", Group = "Impeller exit",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Length")]     
        public Quantity B5 { 
            get 
            { 
                // Tip width Quantity. It is stored independently of D5.
                return _b5; 
            }
            set
            {                
                _b5 = value;
            }
        }

        //P05rms
        [Spec(Label = "RMS total pressure", Group = "Impeller exit",
            Access = SpecAccess.Protected, Usage = SpecUsage.ReadOnly, IsPersistent = true, QuantityName = "Pressure")]     
        public Quantity P05rms { 
            get 
            { 
                // Pressure Quantity at the RMS position. It is returned exactly as assigned, with
                // no unit conversion.
                return _p05rms; 
            }
            set
            {                
                _p05rms = value;
            }
        }
        #endregion
    }
    #endregion
}
