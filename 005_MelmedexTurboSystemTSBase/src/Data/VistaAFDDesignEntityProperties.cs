using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.Conversions;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.PropertyDefinitions;
using Melmedex.Core.Locale;

using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.AFDGUI;
using Melmedex.TurboSystem.AFDGUI.Utils;
using Melmedex.TurboSystem.CCDInterface;
using Melmedex.TurboSystem.CCMInterface;
using Melmedex.TurboSystem.TSBase.Navigation;
using Melmedex.TurboSystem.TSBase.Queries.Navigation.UI;
using Melmedex.TurboSystem.TSBase.Queries.Turbo;
using Melmedex.TurboSystem.TSBase.Tags;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.VistaTF.DataModel;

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
