using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;

using Melmedex.TurboSystem.CCMInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class VistaCCMBladeDesignEntityProperties
    {
        /// <summary>
        /// The property 'GasModel'.
        /// </summary>
        public const string GasModel = "GasModel";
        /// <summary>
        /// The property 'CCDDataConnections'.
        /// </summary>
        public const string CCDDataConnections = "CCDDataConnections";
    }
}
