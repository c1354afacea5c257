// Host stand-in: a file (or pattern) of a job's input or output, with an optional special tag.
namespace Melmedex.JobManager
{
    public class JobFileInfo
    {
        public JobFileInfo(string fileName, FileType fileType) : this(fileName, fileType, null) { }
        public JobFileInfo(string fileName, FileType fileType, string specialTag) { FileName = fileName; FileType = fileType; SpecialTag = specialTag; }
        public string FileName { get; private set; }
        public FileType FileType { get; private set; }
        public string SpecialTag { get; private set; }
    }
}
