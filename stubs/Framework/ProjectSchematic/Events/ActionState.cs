// Host stand-in: the phase of a schematic action an event reports.
namespace Melmedex.ProjectSchematic.Events
{
    public enum ActionState
    {
        Starting,
        Completed
    }
}
