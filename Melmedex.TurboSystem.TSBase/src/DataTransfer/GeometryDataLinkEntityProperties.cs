using System;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.CFX.Foundation.Data;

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
