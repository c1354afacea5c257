/*
 * Decides which of the requested transfer data types may be used between two component templates
 * and returns them through the CanUseDataTypes output. Only TransferDataTypes and the source
 * template's name affect the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.EngineeringData.Commands
{
    [Query("EngineeringDataCanUseTransferData", Namespace = "EngineeringData", Exposure = ExposureLevel.Command)]
    public class EngineeringDataCanUseTransferData : IQuery
    {
        [Parameter]
        public DataReference SourceComponentTemplate;
        [Parameter]
        public DataReference TargetComponentTemplate;
        [Parameter(IsOptional = true)]
        public string TransferName;
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        public void Execute(IQueryContext context)
        {
            // If the request includes ExternalModelOutputProvider and the source is this one
            // structural static results template, every type is refused, not just the provider.
            // For example, requesting [A, ExternalModelOutputProvider] from that template returns
            // an empty list.
            if (TransferDataTypes.Contains("ExternalModelOutputProvider") &&
                SourceComponentTemplate.Name == "SimulationResultsCellTemplate_StructuralStaticMELMEDEX")
            {
                Output.SetIfNotNull(CanUseDataTypes, new List<string>());
            }
            else
            {
                // Otherwise every requested type is returned, in order, in a new list.
                Output.SetIfNotNull(CanUseDataTypes, new List<string>(TransferDataTypes));
            }
        }
    }
}
