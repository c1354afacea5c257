namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System;

    #endregion Using Directives

    /// <summary>
    /// Marks a task file as special: its tag tells RSM and the inquirer what the file is, and a
    /// positive polling interval makes the inquirer fetch it while the job runs.
    /// </summary>
    public class InquireFileInfo
    {
        private readonly string specialTag;
        private readonly int pollingIntervalInSeconds;
        private readonly AllowSandboxCopyBackPredicate allowCopyBack;

        /// <summary>
        /// A tag without a polling interval: the file is never polled.
        /// </summary>
        public InquireFileInfo(string specialTag)
            : this(specialTag, 0)
        {
        }

        public InquireFileInfo(string specialTag, int pollingIntervalInSeconds)
            : this(specialTag, pollingIntervalInSeconds, null)
        {
        }

        /// <param name="allowCopyBack">Decides whether an inquired file is copied from the sandbox to the project; null allows it always.</param>
        public InquireFileInfo(string specialTag, int pollingIntervalInSeconds, AllowSandboxCopyBackPredicate allowCopyBack)
        {
            if (string.IsNullOrEmpty(specialTag))
            {
                throw new ArgumentNullException("specialTag");
            }

            this.specialTag = specialTag;
            this.pollingIntervalInSeconds = pollingIntervalInSeconds;
            this.allowCopyBack = allowCopyBack;
        }

        public string SpecialTag
        {
            get { return specialTag; }
        }

        public int PollingIntervalInSeconds
        {
            get { return pollingIntervalInSeconds; }
        }

        /// <summary>
        /// True when there is no positive polling interval.
        /// </summary>
        public bool DoNotPoll
        {
            get { return pollingIntervalInSeconds <= 0; }
        }

        public bool AllowCopyFromSandboxToProject(TaskFileInfo currentTaskFileInfo, string sourceDirectory, string destinationDirectory)
        {
            return allowCopyBack == null || allowCopyBack(currentTaskFileInfo, sourceDirectory, destinationDirectory);
        }

        public override bool Equals(object obj)
        {
            var other = obj as InquireFileInfo;
            return other != null && other.specialTag == specialTag && other.pollingIntervalInSeconds == pollingIntervalInSeconds;
        }

        public override int GetHashCode()
        {
            return specialTag.GetHashCode() ^ pollingIntervalInSeconds;
        }
    }
}
