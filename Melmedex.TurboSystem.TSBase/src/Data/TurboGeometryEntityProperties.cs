using System.IO;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TurboGeometryEntityProperties
    {
        /// <summary>
        /// The property 'Melmedex BladeGen Case File'.
        /// </summary>
        public const string BGCaseFile = "BGCaseFile";
        /// <summary>
        /// The property 'File Name'.
        /// </summary>
        public const string FileName = "FileName";
        /// <summary>
        /// The property 'NDF File'.
        /// </summary>
        public const string NDFFile = "NDFFile";
        /// <summary>
        /// The property 'Last Modified'.
        /// </summary>
        public const string LastModified = "LastModified";
    }
}
