/*
 * Builds a CommandsXmlFileWrapper with empty application, argument and environment variable lists,
 * taking job settings from a solve settings entity. The two-argument forms pass true for
 * allowLocalScratchOnWindows. The base constructor sets cores to 1 when ExecutionMode is "Serial"
 * and otherwise to NumberOfProcesses. It marks the job distributed only when ExecutionMode is
 * "Parallel". When the ShowBetaOptions preference is true, it still adds the entity's user
 * environment variables.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.JobManager.Data;
using Melmedex.Rsm.Client.CommandsXml;

namespace Melmedex.Addins.Infrastructure.Solving.Xml
{
    public class EmptyCommandsXmlFile : CommandsXmlFileWrapper
    {
        /// <summary>
        /// The provider form is routed by the base through the provider's RealObject, so it ends in
        /// the same constructor as the entity forms.
        /// </summary>
        public EmptyCommandsXmlFile(string jobName, ISolutionSettingsEntityProvider componentSolveSettingsEntity)
          : base(jobName,
                 componentSolveSettingsEntity,
                 true,
                 new List<Application>(),
                 new List<Argument>(),
                 new List<EnvironmentVariable>())
        {
        }


        public EmptyCommandsXmlFile(string jobName, ISolutionSettingsEntityProvider componentSolveSettingsEntity, bool allowLocalScratchOnWindows)
          : base(jobName,
                 componentSolveSettingsEntity,
                 allowLocalScratchOnWindows,
                 new List<Application>(),
                 new List<Argument>(),
                 new List<EnvironmentVariable>())
        {
        }


        /// <summary>
        /// Example: ExecutionMode "Serial" with NumberOfProcesses 8 gives cores "1" and not
        /// distributed, while "Parallel" with 8 gives cores "8" and distributed.
        /// </summary>
        public EmptyCommandsXmlFile(string jobName, ComponentSolveSettingsEntity componentSolveSettingsEntity)
          : base(jobName,
                 componentSolveSettingsEntity,
                 new List<Application>(),
                 new List<Argument>(),
                 new List<EnvironmentVariable>(),
                 true)
        {
        }


        /// <summary>
        /// Same as the two-argument entity form, but the caller chooses the local scratch setting
        /// instead of true.
        /// </summary>
        public EmptyCommandsXmlFile(string jobName, ComponentSolveSettingsEntity componentSolveSettingsEntity, bool allowLocalScratchOnWindows)
          : base(jobName,
                 componentSolveSettingsEntity,
                 new List<Application>(),
                 new List<Argument>(),
                 new List<EnvironmentVariable>(),
                 allowLocalScratchOnWindows)
        {
        }
    }
}
