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
using Melmedex.CFX.Foundation.TaskEngine;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.Definitions;
using Melmedex.Core.DataModel.PropertyDefinitions.Constraints;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TurboMeshEntityProperties
    {
        /// <summary>
        /// The property 'CGNStimeStamp'.
        /// </summary>
        public const string CGNSFileTimeStamp = "CGNSFileTimeStamp";
        /// <summary>
        /// The property 'GTMFileTimeStamp'.
        /// </summary>
        public const string GTMFileTimeStamp = "GTMFileTimeStamp";
        /// <summary>
        /// The property 'Mesh File'.
        /// </summary>
        public const string MeshFile = "MeshFile";
        /// <summary>
        /// The property 'CGNS File'.
        /// </summary>
        public const string CGNSFile = "CGNSFile";
        /// <summary>
        /// The property 'DEF File'.
        /// </summary>
        public const string DEFFile = "DEFFile";
        /// <summary>
        /// The property 'File Version Layout'.
        /// </summary>
        public const string VersionState = "VersionState";
        /// <summary>
        /// The property 'General'.
        /// </summary>
        public const string GeneralState = "GeneralState";
        /// <summary>
        /// The property 'Expression'.
        /// </summary>
        public const string ExpressionState = "ExpressionState";
        /// <summary>
        /// The property 'Parameter'.
        /// </summary>
        public const string OutputParamsState = "OutputParamsState";
        /// <summary>
        /// The property 'Topology'.
        /// </summary>
        public const string TopologyState = "TopologyState";
        /// <summary>
        /// The property 'Mesh'.
        /// </summary>
        public const string MeshState = "MeshState";
        /// <summary>
        /// The property 'Views'.
        /// </summary>
        public const string ViewsState = "ViewsState";
        /// <summary>
        /// The property 'IsMeshAvailable'.
        /// </summary>
        public const string IsMeshAvailable = "IsMeshAvailable";
        /// <summary>
        /// The property 'BadVolumesExist'.
        /// </summary>
        public const string BadVolumesExist = "BadVolumesExist";
        /// <summary>
        /// The property 'BadAnglesExist'.
        /// </summary>
        public const string BadAnglesExist = "BadAnglesExist";
        /// <summary>
        /// The property 'IsTopologySuspended'.
        /// </summary>
        public const string IsTopologySuspended = "IsTopologySuspended";
    }
}
