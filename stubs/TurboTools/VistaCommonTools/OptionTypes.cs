// Stand-in for the outside VistaCommonTools library: the option enums its callers in 005 and
// 006 name, each holding every member the code uses. The static classes hold nested enums, as
// the callers use them (`VistaCommonTypes.ImpellerType`, `using static ...VistaCommonTypes`).
namespace Melmedex.TurboSystem.VistaCommonTools
{
    public static class VistaCommonTypes
    {
        public enum ImpellerType { RotorWheel, Shrouded, Unshrouded, UNSPECIFIED, SPECIFIED, Open, FullBladed, Closed }
        public enum ClearanceType { RelativeLayer, SpecifiedRadius, RATIO, USER, None, AbsoluteLayer, CalculatedByRatio, Specified, ClearRatioUser, ClearUser, DIMENSIONAL, Ratio, User, RatioToLeadingEdge, Radial }
        public enum ImpellerLengthType { SpecifyInletShroudDiameter, PERCENTAGE, ABSOLUTE, CalculatedAutomatically, Specified, Calculated, User, Ratio }
        public enum RoughnessType { Smooth, Standard, UNIFORM, VARIABLE, MillFinished_32rms, Polished }
        public enum BMunitsType { m, mm, cm, InE, ft, Millimeter, Inch, inch, millimeter, meter, centimeter, foot }
    }

    public static class VistaCCDOptionTypes
    {
        public enum DiffuserType { AxialVaneless, TruncatedRadialVanes, VANED, VANELESS, TandemVane }
        public enum EtaCorrelType { BALJE, CORRELCR, CORRELCM, CORRELR, Wiesner, Johnson }
        public enum EtaImpType { RothAlpine, User, IMPEFFLINK, IMPEFFUSER, FromVane, FromUser }
        public enum EtaType { USER, MODEL, User, CCDB, EfficiencyCorrel, EfficiencyUser, Correlation, UserValue }
        public enum EtaUserType { Isen_Eff, Poly_Eff, ENTUUSER, ENTSUSER, Isentropic, Polytropic }
        public enum IncidenceType { User_Inc_Shrd, User_Choke, CHOKE, INCIDENCE, Leboeuf, UserSpecified }
        public enum NuUserType { EnterColdGasViscosity, FromR145 }
        public enum PIFType { Slip_Factor, User, PIFCORREL, PIFUSER, Calculated }
        public enum PreswirlType { Prescribed, Radial, Tangential, User, AXIAL, ZERO, EQUL, RATIO, Uniform, Zero, Vw_linearVariationRadius, Constant }
        public enum ShroudDiameterType { OptimisedDiameter, BladeInletRelativeFlow, D3_Shroud, BlockageUser_Shrd, Diameter, Angle, Optimize, ScaleByMeridVelRatio, FixedAtOutlet }
        public enum StackingType { RadialBlade3, RadialBlade3Hub, CENTROID, TRAILING, SUCTION, Trailing }
    }

    public static class VistaRTDOptionTypes
    {
        public enum EtaType { USER, MODEL, User, CCDB, EfficiencyCorrel, EfficiencyUser, Correlation, UserValue }
        public enum ExitAngleType { Alpha3, Beta3, Swirl, Relative, ALPHA, BETA, AbsoluteFlow, RelativeFlow }
        public enum InletAngleType { Alpha2, Beta2, Swirl, Relative, Calculate, BETA, ALPHA, RelativeFlow, AbsoluteFlow, Both }
        public enum GasPropType { CONSTANT, TABLE_AIR, AFR_INPUT, UserValue, CommonGas, CombustionProducts }
        // One option under the names the export writers use: Linear (the default) and GeneralCurveDefinition are General, RadialDefinition is Radial.
        public enum SpanwiseDistributionType { General, Radial, Model, Linear = General, GeneralCurveDefinition = General, RadialDefinition = Radial }
        public enum EtaCorrelType { BALJE, CORRELCR, CORRELCM, CORRELR, Wiesner, Johnson }
    }

    public static class GasPropsTypes
    {
        public enum GasModelType { Ideal, ONE_ZONE, Constant_Cp, Variable_Cp, Air_Ideal, IDEAL_GAS, REAL_GAS, PerfectGasModel }
        public enum MaterialPropsType { User, USER_INPUT, MATERIAL_SELECTION, User_Defined, Database, Properties, Material, USER, IDEAL, UserDefined, MaterialLibrary, CpPolynomials }
        public enum MaterialNamesList { Air, CO2, H2, CH4, N2, O2, pH2, C3H6, R123, R125, R134a, R141b, R142b, R245fa, H2O, user_defined, air_zabaras, benxene_argonne, ccl4_argonne, cycloxane_argonne, flutec15_argonne, hexane_argonne, methanol_argonne, n2_er, n2_zabaras, octane_argonne, pentane_argonne, r11_aga, speedway, water_2_phase, Hydrogen, Helium, Methane, CarbonMonoxide, Nitrogen, Oxygen, CarbonDioxide, Hydrogen_5_Methane_95, Hydrogen_10_Methane_90, Hydrogen_15_Methane_85, Hydrogen_20_Methane_80, Hydrogen_1_Carbon_Monoxide_99, Hydrogen_10_Carbon_Monoxide_90, Argon,
            // the CCD cell and the turbo setup spell some of the same library gases differently
            AIR = Air, Air_Ideal = Air, PH2 = pH2, WATER = H2O }
        public enum ViscosityType { Sutherland, CONSTANT, Mu_User, Nu_User, SUTHERLAND, USER, ConstantValue, Kinematic }
    }

    public static class TurboSetupTypes
    {
        /// <summary>Blade rows modelled: one passage, a blade (main and splitter), the full wheel. The mesh script
        /// (Full/Blade1P/Blade2P), the solver setup (Passage/Blade/FullWheel), the setup's default (Impeller) and the
        /// CCD cell's case (Analysis without splitters, FullSetupAndSpecification with them) name the same three.</summary>
        public enum ComponentConfigType { Passage = 0, Full = 0, Impeller = 0, Analysis = 0, Blade = 1, Blade1P = 1, FullSetupAndSpecification = 1, FullWheel = 2, Blade2P = 2 }
        public enum PreswirlType { Prescribed, Radial, Tangential, User, AXIAL, ZERO, EQUL, RATIO, Uniform, Zero, Vw_linearVariationRadius, Constant }
    }

    public static class VistaAFDAnalysisOptionTypes
    {
        public enum BladeType { Rotor, IGV, OGV }
    }
}
