using System;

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
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.DataModel.Definitions;
using Melmedex.Core.DataModel.PropertyDefinitions.Constraints;

namespace Melmedex.TurboSystem.TSBase.DataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GeometryDataLinkEntityProperties
    {
        /// <summary>
        /// The property 'Data Entity Type'.
        /// </summary>
        public const string DataEntityType = "DataEntityType";
    }
}
