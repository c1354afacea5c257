/*
 * Builds the list of design-point member names that apply, using two boolean flags read from the
 * data dictionary. Thirty names are always included. The "IGV" flag adds two more and the "OGV"
 * flag adds eight. The names come back in the order they are added, so the fixed groups and the
 * flag-dependent groups keep their relative positions.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public class VistaAFDDesignMemberApplicabilityHandler
    {
        /// <summary>
        /// This is a member applicability handler for the design point members
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj,
            Dictionary<string, object> data, IQueryContext context)
        {
            List<string> d = new List<string>();
            d.Add("InnerIter");
            d.Add("OuterIter");
            d.Add("Sc90MaxIter");
            d.Add("Sc90Tol");
            d.Add("Sc90Relax");

            d.Add("BMunitsOption");
            d.Add("BladeOption");
            d.Add("Layer1");
            d.Add("Layer2");
            d.Add("Layer3");

            d.Add("Power");
            d.Add("Torque");
            d.Add("Pdyn");
            d.Add("PdynPipe");
            d.Add("Eta");
            d.Add("EtaTT");
            d.Add("EtaTS");
            d.Add("EtaTSPipe");

            // The data dictionary must hold an "IGV" entry boxed as a bool. A missing key throws
            // KeyNotFoundException, and a value of any other type fails the cast.
            if ((bool)data["IGV"])
            {
                d.Add("DevIGVMean");
                d.Add("DevIGVHub");
            }
            
            d.Add("PhiMean");
            d.Add("LoadMean");
            d.Add("DeHallerRotMean");
            d.Add("DevRotMean");
            d.Add("DfRotMean");
            d.Add("AlphaRotMean");
            d.Add("PhiHub");
            d.Add("LoadHub");
            d.Add("DeHallerRotHub");
            d.Add("DevRotHub");
            d.Add("DfRotHub");
            d.Add("AlphaRotHub");

            // The same rule applies to "OGV": the entry must exist and be a boxed bool. When it is
            // true, the eight OGV mean and hub names are appended after the rotor names.
            if ((bool)data["OGV"])
            {

                d.Add("DeHallerOGVMean");
                d.Add("DevOGVMean");
                d.Add("DfOGVMean");
                d.Add("AlphaOGVMean");
                d.Add("DeHallerOGVHub");
                d.Add("DevOGVHub");
                d.Add("DfOGVHub");
                d.Add("AlphaOGVHub");
            }

            // With both flags false the array has 30 names, with only "IGV" it has 32, and with
            // both flags true it has 40.
            return d.ToArray();
        }
    }
}
