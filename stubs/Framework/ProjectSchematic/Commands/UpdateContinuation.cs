// Host stand-in: what an update does when it needs the user to decide how to go on.
namespace Melmedex.ProjectSchematic.Commands
{
    public enum UpdateContinuation
    {
        Continue,
        PromptAskingForContinuation,
        Stop
    }
}
