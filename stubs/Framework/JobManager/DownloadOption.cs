// Host stand-in: when the job manager downloads a job's files.
namespace Melmedex.JobManager
{
    public enum DownloadOption
    {
        Automatic,
        Download,
        AllFiles,
        NewFilesOnly
    }
}
