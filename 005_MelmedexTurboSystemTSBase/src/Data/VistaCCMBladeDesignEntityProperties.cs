using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.Conversions;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.PropertyDefinitions;
using Melmedex.Core.Locale;

using Melmedex.TurboSystem.CCDCore.CPA;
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
