// Host stand-in: the base of solve settings entities.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.JobManager.Data
{
    public class SolveSettingsEntity : DataObject
    {
        protected SolveSettingsEntity() { }
        public SolveSettingsEntity(string name, DataObjectContainer container) : base(name, container) { }

        [Melmedex.Core.DataSpecs.Spec(Default = JobRunMode.Foreground)]
        public JobRunMode UpdateOption { get; set; } = JobRunMode.Parallel;
    }
}
