// Host stand-in: what a job uploads, runs and downloads.
using System.Collections.Generic;

namespace Melmedex.JobManager
{
    public class JobDefinition
    {
        public JobDefinition(IEnumerable<JobFileInfo> inputFiles, IEnumerable<JobFileInfo> outputFiles, string workingDirectory, string name, string jobType, DownloadOption downloadOption, bool deleteWorkingDirectory, bool cleanUp)
            : this(inputFiles, outputFiles, workingDirectory, name, jobType, string.Empty, downloadOption, deleteWorkingDirectory, cleanUp)
        {
        }

        public JobDefinition(IEnumerable<JobFileInfo> inputFiles, IEnumerable<JobFileInfo> outputFiles, string workingDirectory, string name, string jobType, string jobDefinitionFile, DownloadOption downloadOption, bool deleteWorkingDirectory, bool cleanUp)
        {
            InputFiles = new List<JobFileInfo>(inputFiles);
            OutputFiles = new List<JobFileInfo>(outputFiles);
            WorkingDirectory = workingDirectory;
            Name = name;
            JobType = jobType;
            JobDefinitionFile = jobDefinitionFile;
            DownloadOption = downloadOption;
        }

        public IList<JobFileInfo> InputFiles { get; private set; }
        public IList<JobFileInfo> OutputFiles { get; private set; }
        public string WorkingDirectory { get; private set; }
        public string Name { get; private set; }
        public string JobType { get; private set; }
        public string JobDefinitionFile { get; private set; }
        public DownloadOption DownloadOption { get; private set; }
    }
}
