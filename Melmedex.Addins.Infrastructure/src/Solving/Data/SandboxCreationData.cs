namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;

    /// <summary>
    /// What creating a sandbox gives: the task definition as it runs in the sandbox, and which
    /// external files were copied in under which names (null when none were).
    /// </summary>
    public class SandboxCreationData
    {
        internal SandboxCreationData(TaskDefinitionBase sandboxedTaskDefinition, Dictionary<string, string> externalFileMap)
        {
            SandboxedTaskDefinition = sandboxedTaskDefinition;
            ExternalFileMap = externalFileMap;
        }

        public TaskDefinitionBase SandboxedTaskDefinition { get; private set; }

        /// <summary>
        /// The full path of each external file copied into the sandbox, mapped to its name there.
        /// </summary>
        public Dictionary<string, string> ExternalFileMap { get; private set; }
    }
}
