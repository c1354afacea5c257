// Stand-in for the outside VistaTF throughflow data model: the setup options a blade design or a
// turbo setup hands to a new throughflow system.
namespace Melmedex.VistaTF.DataModel.Data
{
    public static class Setup
    {
        /// <summary>The name a throughflow case uses for a machine type.</summary>
        public static string GetMachineTypeString(System.Enum machineType) { return machineType.ToString(); }

        public enum RotationType { Negative, Clockwise, CounterClockWise, RightHanded, LeftHanded }
        public enum FlowType { MassFlow, FlowRate, Full, FULL_2D }
        public enum FluidType { Gas, Ideal_Gas, CPERFECT, REALGAS, CustomGas, Water }
        public enum RealGas
        {
            DATA, Air, Argon, CarbonDioxide, CarbonMonoxide, CarbonMonoxide_90_Hydrogen_10, CarbonMonoxide_99_Hydrogen_1, CustomGas_single_gas, Helium,
            Hydrogen, Methane, Methane_80_Hydrogen_20, Methane_85_Hydrogen_15, Methane_90_Hydrogen_10, Methane_95_Hydrogen_5, Nitrogen, Oxygen,
            air_zabaras, benxene_argonne, ccl4_argonne, cycloxane_argonne, flutec15_argonne, hexane_argonne, methanol_argonne, n2_er, n2_zabaras,
            octane_argonne, pentane_argonne, r11_aga, speedway, user_defined, water_2_phase
        }
    }
}
