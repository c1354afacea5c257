// Host stand-in: the result of an update of a component: running (in the background) or completed.
namespace Melmedex.ProjectSchematic
{
    public partial class UpdateState
    {
        public enum StateCode
        {
            Completed,
            Running,
            Failed,
            NoAction
        }

        public StateCode State { get; set; }

        public Melmedex.Core.DataModel.DataReference BackgroundTask { get; set; }

        public string RemoteTaskId { get; set; }

        public System.Collections.Generic.Dictionary<string, string> AddinBackgroundTaskInfo { get; set; }
    }
}
