// Host stand-in: the state of a schematic component (cell), as the parts read and set it.
namespace Melmedex.ProjectSchematic
{
    public enum State
    {
        Unknown, UpToDate, Up2Date, Updated, Solved, Unattempted, NeedsUpdate, NeedToUpdate, RefreshRequired, NeedRefresh,
        OutputsPending, Error, NotSolved, NotApplicable, Range
    }
}
