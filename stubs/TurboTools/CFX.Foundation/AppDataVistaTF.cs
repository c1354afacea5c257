// Stand-in for the outside CFX Foundation library: the machine types a throughflow (VistaTF) case
// is written for.
namespace Melmedex.CFX.Foundation.Utils.AppData.VistaTF
{
    public enum MachineType
    {
        Unknown, General_Turbomachine, VISTA_TOOLS, VISTA_CCD, VISTA_CPD, VISTA_RTD, Compressor, Centrifugal, Centrifugal_Compressor,
        Centrifugal_Pump, Radial_Turbine, Turbine, Stator, DiffuserCompressor, DiffuserTurbine
    }
}
