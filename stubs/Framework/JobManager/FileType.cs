// Host stand-in: the job manager's kinds of job files.
namespace Melmedex.JobManager
{
    public enum FileType
    {
        Normal,
        Input,
        Output,
        FileName,
        FileGroupArchive,
        Transcript
    }
}
