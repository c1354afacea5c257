using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    /// This class can be used to specify the outputs of a task during its definition in an
    /// <see cref="AdvancedTaskDefinition"/> or an
    /// <see cref="AdvancedTaskDefinitionBuilder"/>.
    /// </summary>
    public class AdvancedTaskDefinitionOutputData : AdvancedTaskDefinitionData
    {
        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionOutputData"/> without specifying any output task
        /// files, to which output files can be added by using the methods
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddExternal(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AdvancedTaskDefinitionData.AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        public AdvancedTaskDefinitionOutputData()
            : base()
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionOutputData"/> with a specific cancel-response output
        /// task files. Further output files can be added by using the methods
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddExternal(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AdvancedTaskDefinitionData.AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="cancelOutputs">
        /// <see cref="CancelTaskFileInfo"/> to be used as output in a <see cref="TaskDefinition"/>
        /// that belongs to an <see cref="RsmProcessTaskDefinition"/>.
        /// </param>
        public AdvancedTaskDefinitionOutputData(
           IEnumerable<CancelTaskFileInfo> cancelOutputs)
            : this(cancelOutputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionOutputData"/> with a specific cancel-response
        /// output task files and specific inquire-response output task files. Further output
        /// files can be added by using the methods
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddExternal(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AdvancedTaskDefinitionData.AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="cancelOutputs">
        /// <see cref="CancelTaskFileInfo"/> to be used as output in a <see cref="TaskDefinition"/>
        /// that belongs to an <see cref="RsmProcessTaskDefinition"/>.
        /// </param>
        /// <param name="inquireOutputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as output in a
        /// <see cref="TaskDefinition"/> that belongs to an <see cref="InquireResponse"/>;
        /// can be null.
        /// </param>
        public AdvancedTaskDefinitionOutputData(
            IEnumerable<CancelTaskFileInfo> cancelOutputs,
            IEnumerable<TaskFileInfo> inquireOutputs)
            : this(cancelOutputs, inquireOutputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionOutputData"/> with a specific cancel-response
        /// output task files, specific inquire-response output task files, and specific additional
        /// output task files. Further output files can be added by using the methods
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddExternal(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AdvancedTaskDefinitionData.AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="cancelOutputs">
        /// <see cref="CancelTaskFileInfo"/> to be used as output in a <see cref="TaskDefinition"/>
        /// that belongs to an <see cref="RsmProcessTaskDefinition"/>.
        /// </param>
        /// <param name="inquireOutputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as output in a
        /// <see cref="TaskDefinition"/> that belongs to an <see cref="InquireResponse"/>;
        /// can be null.
        /// </param>
        /// <param name="additionalOutputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as output in a
        /// <see cref="TaskDefinition"/>; can be null.
        /// </param>
        public AdvancedTaskDefinitionOutputData(
            IEnumerable<CancelTaskFileInfo> cancelOutputs,
            IEnumerable<TaskFileInfo> inquireOutputs,
            IEnumerable<TaskFileInfo> additionalOutputs)
            : this(cancelOutputs, inquireOutputs, additionalOutputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionOutputData"/> with a specific cancel-response
        /// output task files, specific inquire-response output task files, specific additional
        /// output task files, and specific exclusions (i.e., files explicitly excluded even if they
        /// are found in some other inclusion). Further output files can be added by using the
        /// methods
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddExternal(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AdvancedTaskDefinitionData.AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AdvancedTaskDefinitionData.AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="cancelOutputs">
        /// <see cref="CancelTaskFileInfo"/> to be used as output in a <see cref="TaskDefinition"/>
        /// that belongs to an <see cref="RsmProcessTaskDefinition"/>.
        /// </param>
        /// <param name="inquireOutputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as output in a
        /// <see cref="TaskDefinition"/> that belongs to an <see cref="InquireResponse"/>;
        /// can be null.
        /// </param>
        /// <param name="additionalOutputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as output in a
        /// <see cref="TaskDefinition"/>; can be null.
        /// </param>
        /// <param name="outputExclusions">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to specify
        /// files that should be excluded. The exclusions could override any file that otherwise
        /// coincides because of the other input parameters; can be null.
        /// </param>
        public AdvancedTaskDefinitionOutputData(
            IEnumerable<CancelTaskFileInfo> cancelOutputs,
            IEnumerable<TaskFileInfo> inquireOutputs,
            IEnumerable<TaskFileInfo> additionalOutputs,
            IEnumerable<TaskFileInfo> outputExclusions)
        {
            // The output groups follow the same null-tolerant pattern as the input data, but no
            // filtering, duplicate or wildcard check is applied to any of them.
            if (cancelOutputs != null)
            {
                // Cancel-response files are added first, so they lead the inclusion list ahead of
                // the inquire and additional outputs.
                AddRangeOfAdditionalInclusions(cancelOutputs);
            }

            // Inquire-response outputs are plain TaskFileInfo, so nothing here enforces that they
            // are of any particular kind.
            if (inquireOutputs != null)
            {
                AddRangeOfAdditionalInclusions(inquireOutputs);
            }

            // Additional outputs are appended last among the inclusions, in the order the caller
            // supplies them.
            if (additionalOutputs != null)
            {
                AddRangeOfAdditionalInclusions(additionalOutputs);
            }

            // Output exclusions are kept apart from the inclusions, so a file can appear in both
            // lists after construction.
            if (outputExclusions != null)
            {
                AddRangeOfExclusions(outputExclusions);
            }
        }
    }
}
