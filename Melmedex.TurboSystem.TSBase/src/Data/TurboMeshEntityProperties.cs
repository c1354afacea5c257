using System;
using System.IO;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic;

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
