using Melmedex.ProjectSchematic;
using Melmedex.Core.AppProxy;
using Melmedex.Core.Commands;
using Melmedex.Core.Property;
using Melmedex.Core.DataModel.PropertyDefinitions;
using Melmedex.CFX.Foundation.TaskEngine;
using Melmedex.Core.ChangeTracking;
using Melmedex.Core.CommandFramework;
using Melmedex.Core.DataModel.Conversions;
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ImportTranslate.Utils;
using Melmedex.Core.DataModel.JournalCommands;
using Melmedex.Core.Locale;
using Melmedex.Core.Navigation;
using Melmedex.Core.Queries;
using Melmedex.Core.Queries.Cfx;
using Melmedex.Core.Queries.DataModel;
using Melmedex.Core.Queries.Licensing;
using Melmedex.Core.Queries.Navigation;
using Melmedex.Core.Queries.Project;
using Melmedex.Core.Queries.Schematic;
using Melmedex.Core.Queries.Session;
using Melmedex.Core.Utils;
using Melmedex.Core.Variants;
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
