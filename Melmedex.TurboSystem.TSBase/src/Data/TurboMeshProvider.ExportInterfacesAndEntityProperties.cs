using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.CPDCore;
using Melmedex.TurboSystem.TSBase.App;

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
