/*
 * Returns the names of analysis members that apply, built from a fixed core set plus inlet and
 * outlet guide vane groups switched on by two boolean flags in the data dictionary.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using System.Collections.Generic;
using System.Linq;
namespace Melmedex.TurboSystem.TSBase.Data
{
    public class VistaAFDAnalysisMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, System.Collections.Generic.Dictionary<string, object> data, IQueryContext context)
        {
            // Names are appended in a fixed order, which the returned array keeps; with both flags
            // false it holds 28 names.
            List<string> lst = new List<string>();
            lst.Add("Sc90MaxIter");
            lst.Add("Sc90Tol");
            lst.Add("Sc90Relax");
            lst.Add("BMunitsOption");
            lst.Add("BladeOption");
            lst.Add("Layer1");
            lst.Add("Layer2");
            lst.Add("Layer3");
            lst.Add("Power");
            lst.Add("Torque");
            lst.Add("Pdyn");
            lst.Add("PdynPipe");
            lst.Add("Eta");
            lst.Add("EtaTT");
            lst.Add("EtaTS");
            lst.Add("EtaTSPipe");
            // data must hold "IGV" as a boxed bool, or the lookup or cast throws; when true, two
            // inlet vane names are added.
            if ((bool)data["IGV"])
            {
                lst.Add("DevIGVMean");
                lst.Add("DevIGVHub");
            }
            lst.Add("PhiMean");
            lst.Add("LoadMean");
            lst.Add("DeHallerRotMean");
            lst.Add("DevRotMean");
            lst.Add("DfRotMean");
            lst.Add("AlphaRotMean");
            lst.Add("PhiHub");
            lst.Add("LoadHub");
            lst.Add("DeHallerRotHub");
            lst.Add("DevRotHub");
            lst.Add("DfRotHub");
            lst.Add("AlphaRotHub");
            // "OGV" follows the same rule and adds eight names, giving 38 when both flags are set.
            if ((bool)data["OGV"])
            {
                lst.Add("DeHallerOGVMean");
                lst.Add("DevOGVMean");
                lst.Add("DfOGVMean");
                lst.Add("AlphaOGVMean");
                lst.Add("DeHallerOGVHub");
                lst.Add("DevOGVHub");
                lst.Add("DfOGVHub");
                lst.Add("AlphaOGVHub");
            }
            return lst.ToArray();

        }
    }
}
