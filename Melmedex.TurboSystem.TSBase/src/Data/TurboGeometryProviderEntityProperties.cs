using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.TSBase.App;
using Melmedex.TurboSystem.TSBase.Utils;
using Melviren.CCL;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Holds the geometry information provided by TurboGeometry to TurboGrid.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TurboGeometryProviderEntityProperties
    {
        /// <summary>
        /// The property 'INF Filename'.
        /// </summary>
        public const string INFFilename = "INFFilename";
        /// <summary>
        /// The property 'Geometry Filename'.
        /// </summary>
        public const string GeometryFilename = "GeometryFilename";
        /// <summary>
        /// The property 'Import Options'.
        /// </summary>
        public const string ImportOptions = "ImportOptions";
    }
}
