// Stand-in for the outside VistaCommonTools library: the CPD options only 005 names (export,
// units, efficiency and volute style), beside the ones 007 uses in VistaCPDOptionTypes.cs.
namespace Melmedex.TurboSystem.VistaCommonTools
{
    public static partial class VistaCPDOptionTypes
    {
        public enum BMunitsType { Millimeter, Inch }
        public enum ImpellerExportType { DEFAULT, USER, Impeller, centrifugal, semiVaneless }
        public enum EffType { Correlations, POWERCORRELATION, ImpPumpUserDefined, USERPUMP, HydVolMechUserDefined, USERHYDRAULIC, HydVolUserDefined, USERVOLUMETRIC, HydMechUserDefined, USERMECHANICAL }
        public enum VoluteType { ELLIPTICCIRCULAR, ELLIPTICAL, CIRC, CIRC_RECT, RECTANGULAR }
    }
}
