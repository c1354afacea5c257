using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Melviren.VistaTF.DataModel;
using Melmedex.Core.AppProxy;
using Melmedex.Core.ChangeTracking;
using Melmedex.Core.CommandFramework;
using Melmedex.Core.Commands;
using Melmedex.Core.Conversions;
using Melmedex.Core.DataModel.Conversions;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ImportTranslate.Utils;
using Melmedex.Core.DataModel.JournalCommands;
using Melmedex.Core.DataModel.PropertyDefinitions;
using Melmedex.Core.Locale;
using Melmedex.Core.Navigation;
using Melmedex.Core.Property;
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
using Melmedex.CFX.Foundation.TaskEngine;
using Melmedex.Core;
using Melmedex.Core.Formats;
using Melmedex.Core.Licensing;
using Melmedex.Core.DataModel.Definitions;
using Melmedex.Core.DataModel.PropertyDefinitions.Constraints;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.CPDCore;
using Melmedex.TurboSystem.TSBase.App;
using Melmedex.TurboSystem.TSBase.Queries.Turbo;
using Container = Melmedex.ProjectSchematic.Container;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public interface IVistaToolsExport
    {
        void WriteBGIFile(IFullContext context, string filename);
        void WriteJScript(IFullContext context, string filename);

        string tgCCL();
        string cfxCCL();
        Dictionary<string, object> TFInputData();
    }

    public interface IVistaToolsBGDImport
    {
        void ImportBGDFile(IFullContext context, string filename);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class NDFGeometryProviderEntityProperties
    {
        /// <summary>
        /// The property 'NDF File'.
        /// </summary>
        public const string NDFFile = "NDFFile";
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TurboMeshProviderEntityProperties
    {
        /// <summary>
        /// The property 'File Name'.
        /// </summary>
        public const string FileName = "FileName";
    }
}
