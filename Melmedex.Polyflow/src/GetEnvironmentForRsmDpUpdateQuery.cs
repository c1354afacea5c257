using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Returns the environment ("NAME=value" entries) a remote design-point update of a Polyflow
    /// Solution component needs to find the Polyflow programs.
    /// </summary>
    [Query("GetEnvironmentVariablesForRsmDpUpdate", Namespace = "Polyflow", Exposure = ExposureLevel.Internal)]
    public class GetEnvironmentForRsmDpUpdateQuery : IQuery
    {
        /// <summary>
        /// Data Container for a Polyflow Solution component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The environment entries.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<ReadOnlyCollection<string>> Environment;

        public void Execute(IQueryContext context)
        {
            var entries = new List<string>();
            string polyflowRoot = System.Environment.GetEnvironmentVariable("POLYFLOW_ROOT");
            if (!string.IsNullOrEmpty(polyflowRoot))
            {
                entries.Add("POLYFLOW_ROOT=" + polyflowRoot);
            }
            Environment.Set(entries.AsReadOnly());
        }
    }
}
