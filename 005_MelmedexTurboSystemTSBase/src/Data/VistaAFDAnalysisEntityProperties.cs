using Melmedex.Core.AppProxy;
using Melmedex.Core.ChangeTracking;
using Melmedex.Core.Commands;
using Melmedex.Core.ComponentSystem;
using Melmedex.Core.DataModel.Conversions;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.Property;
using Melmedex.Core.Queries.Navigation;
using Melmedex.Core.Queries.Session;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic;

using Melmedex.TurboSystem.TSBase.Queries.Turbo;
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
