using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic;

using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class VistaAFDAnalysisEntityProperties
    {
        /// <summary>
        /// The property 'Design Data Connections'.
        /// </summary>
        public const string DesignDataConnections = "DesignDataConnections";
    }
}
