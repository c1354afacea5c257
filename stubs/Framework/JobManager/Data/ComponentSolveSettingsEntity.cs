// Host stand-in: a component's solve settings: how (update option, execution mode, cores) and where (queue) it solves, and how often a running solve is polled.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.JobManager.Data
{
    [DataEntity("ComponentSolveSettings", Usage = SpecUsage.Input)]
    public class ComponentSolveSettingsEntity : SolveSettingsEntity
    {
        protected ComponentSolveSettingsEntity() { }

        public ComponentSolveSettingsEntity(string name, DataObjectContainer container) : this(name, container, false, true) { }

        public ComponentSolveSettingsEntity(string name, DataObjectContainer container, bool refreshRsmOptions, bool applyPreferences) : base(name, container) { }

        [Spec(Default = "Serial")]
        public string ExecutionMode { get; set; } = "Serial";

        [Spec(Default = 1)]
        public int NumberOfProcesses { get; set; } = 1;

        [Spec(Default = "")]
        public string ConfiguredQueue { get; set; } = "";

        [Spec(Default = "")]
        public string RsmUserString { get; set; } = "";

        [Spec(Default = true)]
        public bool EnablePolling { get; set; } = true;

        [Spec(Default = "30 [s]")]
        public Quantity PollingInterval { get; set; } = new Quantity(30, "s");

        /// <summary>The environment the user set for the solver; none by default.</summary>
        public IDictionary<string, string> GetUserEnvironment() { return new Dictionary<string, string>(); }

        protected virtual void ApplyAdditionalPreferences(IFullContext context) { }

        /// <summary>The update option the preferences give; the stand-in has no such preference.</summary>
        protected bool GetUpdateOptionPreference(IQueryContext context, out JobRunMode mode)
        {
            mode = JobRunMode.Foreground;
            return false;
        }
    }
}
