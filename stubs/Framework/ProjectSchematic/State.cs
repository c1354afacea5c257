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
        // members part 003 uses
        Up2Date, Unattempted, Defined, NotApplicable, NeedToUpdate, NotUpToDate, NeedsRefresh, NeedsRefreshed, NeedsRefreshing, NeedRefresh, ProvidingInputParameters, Updated, Stale, Solved, NotSolved, FatalError, COMPONENTUPTODATE, COMPONENTNEEDSUPDATE, COMPONENTFORCEUPDATE, COMPONENTFORCEUPDATE_UPSTREAM_NEEDED, COMPONENTREFRESH
    }
}
