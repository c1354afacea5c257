// Host stand-in: the state of a component in the project schematic.
namespace Melmedex.ProjectSchematic
{
    public enum State
    {
        Unknown,
        NotDefined,
        Unfulfilled,
        AttentionRequired,
        RefreshRequired,
        NeedsUpdate,
        Pending,
        Interrupted,
        UpdateFailed,
        CannotUpdate,
        Modified,
        Error,
        UpToDate,
        Up2Date,
        Updated,
        Solved,
        Unattempted,
        NeedToUpdate,
        NeedRefresh,
        OutputsPending,
        NotSolved,
        NotApplicable,
        Range
    }
}
