using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Melmedex.Addins.Infrastructure.Units
{
    public static class ConsistentUnits
    {
        /// <summary>
        /// The order here is the order callers see. Each entry is a unit system identifier, and the
        /// trailing comments spell out its units.
        /// </summary>
        private static List<string> listOfConsistentUnits = new List<string>()
        {
            "SI", //MKS
            "MKS_STANDARD", //MKS Standard
            "NMMTON_STANDARD", //NMKSTON Standard
            "CGS_STANDARD", //Centimeter-Gram-Second Standard
            "NMM_STANDARD",//Millimeter-Kilogram-Second Standard
            "UMKS_STANDARD",//Micrometer-Kilogram-Second Standard
            "NMMDAT_STANDARD", //mm_kg_mJ_C_ mV_ s_ mA
            "CGS_CONSISTENT",//Centimeter-Gram-Second Consistent
            "NMM_CONSISTENT",//Millimeter-Kilogram-Second Consistent
            "UMKS_CONSISTENT",//Micrometer-Kilogram-Second Consistent
            "KGMMMS_CONSISTENT",//Kilogram-Millimeter-Millisecond Consistent
            "BIN_CONSISTENT",//Inch-Pound Force-Common Consistent
            "BFT_CONSISTENT"//Foot-Pound Force-Common Consistent
        };

        /// <summary>
        /// Ready only list of Melmedex Workbench Consistent Units.
        /// </summary>
        public static ReadOnlyCollection<string> ConsistentUnitSystems
        {
            // Each call returns a new read-only wrapper over the same list, so callers can neither
            // add nor remove entries.
            get { return listOfConsistentUnits.AsReadOnly(); }
        }
    }
}
