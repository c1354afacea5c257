// Host stand-in: the handle of a component update; the stand-in runs the update at once.
namespace Melmedex.ProjectSchematic.Commands
{
    public class UpdateComponentResult
    {
        public UpdateComponentResult(Melmedex.Core.Commands.CommandAsyncResult result) { Result = result; }
        public Melmedex.Core.Commands.CommandAsyncResult Result { get; private set; }

        /// <summary>Waits for the update; a failure of it is thrown here.</summary>
        public void WaitForSuspendOrComplete(Melmedex.UI.ResumeWithinGuiOperation resume, int timeout) { if (Result != null) Result.Wait(); }
    }
}
