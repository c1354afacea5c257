using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;

using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.AFDGUI;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.CCMInterface;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class VistaAFDDesignEntityProperties
    {
        /// <summary>
        /// The property 'Meanline Data Connections'.
        /// </summary>
        public const string MeanlineDataConnections = "MeanlineDataConnections";
    }
}
