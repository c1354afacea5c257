using System.IO;

using Melmedex.Core;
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
using Melmedex.Core.Writers;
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
