// Host stand-in: what a component's update command reports.
namespace Melmedex.ProjectSchematic
{
    public class UpdateState
    {
        public enum StateCode { NoAction, Running, Completed }

        public StateCode State { get; set; }
    }
}
