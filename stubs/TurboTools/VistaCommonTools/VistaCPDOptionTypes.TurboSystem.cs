// Stand-in for the outside VistaCommonTools library: the CPD options only 005 names (export,
// units, efficiency and volute style), beside the ones 007 uses in VistaCPDOptionTypes.cs.
namespace Melmedex.TurboSystem.VistaCommonTools
{
    public static partial class VistaCPDOptionTypes
    {
        public enum BMunitsType { Millimeter, Inch }
        public enum ImpellerExportType { DEFAULT, USER, Impeller, centrifugal, semiVaneless }
        /// <summary>Which efficiency is found from the other three: 005's setters and its applicability handler name each
        /// option otherwise, paired by the efficiency each derives (the setters) or hides (the handler), with equal values.</summary>
        public enum EffType { Correlations, POWERCORRELATION = Correlations, ImpPumpUserDefined, USERHYDRAULIC = ImpPumpUserDefined, HydVolMechUserDefined, USERPUMP = HydVolMechUserDefined,
            HydVolUserDefined, USERVOLUMETRIC = HydVolUserDefined, HydMechUserDefined, USERMECHANICAL = HydMechUserDefined }
        public enum VoluteType { ELLIPTICCIRCULAR, ELLIPTICAL, CIRC, CIRC_RECT, RECTANGULAR }
    }
}
