using System;
using System.IO;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.App;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class FluentImportableEntityProperties
    {
        /// <summary>
        /// The property 'File Type'.
        /// </summary>
        public const string FileType = "FileType";
        /// <summary>
        /// The property 'Dimension'.
        /// </summary>
        public const string Dimension = "Dimension";
        /// <summary>
        /// The property '.mesh File'.
        /// </summary>
        public const string MeshFile = "MeshFile";
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CFXMeshProviderEntityProperties
    {
        /// <summary>
        /// The property 'File Name'.
        /// </summary>
        public const string FileName = "FileName";
        /// <summary>
        /// The property 'Pre File Type'.
        /// </summary>
        public const string PreFileType = "PreFileType";
    }
}
