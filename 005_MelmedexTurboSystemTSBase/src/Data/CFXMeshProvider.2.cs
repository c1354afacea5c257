using System;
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
