using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    /// This class can be used to specify the inputs of a task during its definition in an
    /// <see cref="AdvancedTaskDefinition"/> or an
    /// <see cref="AdvancedTaskDefinitionBuilder"/>.
    /// </summary>
    public class AdvancedTaskDefinitionInputData : AdvancedTaskDefinitionData
    {
        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> without specifying any input task
        /// files, to which input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        public AdvancedTaskDefinitionInputData()
            : base()
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with a specific interrupt-control input
        /// task file. Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInput">
        /// <see cref="InterruptTaskFileInfo"/> to be used as input in an
        /// <see cref="AdvancedTaskDefinition"/> that will be used to cancel an
        /// <see cref="RsmCancelTaskDefinution"/>.
        /// </param>
        public AdvancedTaskDefinitionInputData(InterruptTaskFileInfo interruptInput)
            : this(interruptInput, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with a specific interrupt-control input
        /// task file and specific external-file input task files. Further input files can be added
        /// by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInput">
        /// <see cref="InterruptTaskFileInfo"/> to be used as input in an
        /// <see cref="AdvancedTaskDefinition"/> that will be used to cancel an
        /// <see cref="RsmCancelTaskDefinution"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            InterruptTaskFileInfo interruptInput,
            IEnumerable<TaskFileInfo> externalInputs)
            : this(interruptInput, externalInputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with a specific interrupt-control input
        /// task file, specific external-file input task files, and specific additional-file input
        /// task files. Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInput">
        /// <see cref="InterruptTaskFileInfo"/> to be used as input in an
        /// <see cref="AdvancedTaskDefinition"/> that will be used to cancel an
        /// <see cref="RsmCancelTaskDefinution"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        /// <param name="additionalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            InterruptTaskFileInfo interruptInput,
            IEnumerable<TaskFileInfo> externalInputs,
            IEnumerable<TaskFileInfo> additionalInputs)
            : this(interruptInput, externalInputs, additionalInputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with a specific interrupt-control input
        /// task file, specific external-file input task files, specific additional-file input task
        /// files, and specific exclusions (i.e., files explicitly excluded even if they are found
        /// in some other inclusion). Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInput">
        /// <see cref="InterruptTaskFileInfo"/> to be used as input in an
        /// <see cref="AdvancedTaskDefinition"/> that will be used to cancel an
        /// <see cref="RsmCancelTaskDefinution"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        /// <param name="additionalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files.
        /// </param>
        /// <param name="inputExclusions">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to specify files that should
        /// be excluded. The exclusions could override any file that otherwise coincides because
        /// of the other input parameters; can be null.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            InterruptTaskFileInfo interruptInput,
            IEnumerable<TaskFileInfo> externalInputs,
            IEnumerable<TaskFileInfo> additionalInputs,
            IEnumerable<TaskFileInfo> inputExclusions)
            : this(new List<InterruptTaskFileInfo>(interruptInput == null
                  ? new InterruptTaskFileInfo[] { }
                  : new InterruptTaskFileInfo[] { interruptInput }),
                  externalInputs,
                  additionalInputs,
                  inputExclusions)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with specific interrupt-control task
        /// files. Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="InterruptTaskFileInfo"/> to be used as input
        /// in an <see cref="AdvancedTaskDefinition"/>.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            IEnumerable<InterruptTaskFileInfo> interruptInputs)
            : this(interruptInputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with specific interrupt-control task
        /// files and specific external-file input task files. Further input files can be added by
        /// using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="InterruptTaskFileInfo"/> to be used as input
        /// in an <see cref="AdvancedTaskDefinition"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            IEnumerable<InterruptTaskFileInfo> interruptInputs,
            IEnumerable<TaskFileInfo> externalInputs)
            : this(interruptInputs, externalInputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with specific interrupt-control task
        /// files, specific external-file input task files, and specific additional-file input task
        /// files. Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="InterruptTaskFileInfo"/> to be used as input
        /// in an <see cref="AdvancedTaskDefinition"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        /// <param name="additionalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            IEnumerable<InterruptTaskFileInfo> interruptInputs,
            IEnumerable<TaskFileInfo> externalInputs,
            IEnumerable<TaskFileInfo> additionalInputs)
            : this(interruptInputs, externalInputs, additionalInputs, null)
        {
        }

        /// <summary>
        /// Constructs an
        /// <see cref="AdvancedTaskDefinitionInputData"/> with specific interrupt-control task
        /// files, specific external-file input task files, specific additional-file input task
        /// files, and specific exclusions (i.e., files explicitly excluded even if they are found
        /// in some other inclusion). Further input files can be added by using the methods
        /// <see cref="ReplaceManifiestWith(TaskFileInfo)"/>,
        /// <see cref="ReplaceManifiestWithOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddExternal(TaskFileInfo)"/>,
        /// <see cref="AddOfflineOnly(TaskFileInfo)"/>,
        /// <see cref="AddScratch(TaskFileInfo)"/>, and
        /// <see cref="AddProjectScratch(TaskFileInfo)"/>.
        /// </summary>
        /// <param name="interruptInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="InterruptTaskFileInfo"/> to be used as input
        /// in an <see cref="AdvancedTaskDefinition"/>.
        /// </param>
        /// <param name="externalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files or any project-scratch files.
        /// </param>
        /// <param name="additionalInputs">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to be used as inputs in a
        /// <see cref="TaskDefinition"/>; can be null. They should not include any interrupt-control
        /// input files.
        /// </param>
        /// <param name="inputExclusions">
        /// <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> to specify files that should
        /// be excluded. The exclusions could override any file that otherwise coincides because
        /// of the other input parameters; can be null.
        /// </param>
        public AdvancedTaskDefinitionInputData(
            IEnumerable<InterruptTaskFileInfo> interruptInputs,
            IEnumerable<TaskFileInfo> externalInputs,
            IEnumerable<TaskFileInfo> additionalInputs,
            IEnumerable<TaskFileInfo> inputExclusions)
        {
            // Each argument is checked separately so that any of them may be null, and a null one
            // adds nothing. Interrupt inputs go in first, so later groups are appended after them
            // in the inclusion list.
            if (interruptInputs != null)
            {
                // Interrupt-control files are added as plain inclusions. No duplicate or wildcard
                // check is made on them, unlike the external inputs below.
                AddRangeOfAdditionalInclusions(interruptInputs);
            }

            // External inputs are the only group that is filtered and validated before being
            // added. Additional inputs and exclusions are taken as given.
            if (externalInputs != null)
            {
                // Only the external entries of the sequence are kept. Anything else passed in this
                // argument is silently dropped rather than rejected, so callers must use
                // additionalInputs for non-external files.
                IEnumerable<TaskFileInfo> actualExternalInputs =
                    RsmUtilities.GetExternalOnly(externalInputs);

                // The duplicate check runs on the filtered sequence, so two identical non-external
                // entries in externalInputs do not cause a failure, because they never reach this
                // point.
                RsmUtilities.AssertNoDuplicateTaskFiles(actualExternalInputs);

                // RSM uploads ALL files in the working directory if given an external file that
                // specifies a directory. We need to avoid this since that is not what our
                // implementation needs, so we throw an exception when we get "<path>\*" (or just
                // "*") to avoid a potential downstream misinterpretation.
                RsmUtilities.AssertNoWildExternals(actualExternalInputs);

                // The filtered sequence is added only after both assertions have passed. A failing
                // check therefore leaves no external inputs recorded, although interrupt inputs
                // added above stay in place.
                AddRangeOfAdditionalInclusions(actualExternalInputs);
            }

            // Additional inputs are added after the external ones and without filtering, so a
            // duplicate of an external file here is not detected by the check above.
            if (additionalInputs != null)
            {
                AddRangeOfAdditionalInclusions(additionalInputs);
            }

            // Exclusions are stored in their own list and do not remove entries from the
            // inclusions added above. Overriding an inclusion is left to whatever reads both lists
            // later.
            if (inputExclusions != null)
            {
                AddRangeOfExclusions(inputExclusions);
            }
        }
    }
}
