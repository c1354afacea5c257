// Host stand-in: the states of schematic components and of the add-ins' data objects.
namespace Melmedex.ProjectSchematic
{
    public enum State
    {
        Unknown, UpToDate, Up2Date, Pending, Unattempted, Modified, Defined, NotDefined, NotApplicable,
        NeedsUpdate, NeedToUpdate, NotUpToDate, RefreshRequired, NeedsRefresh, NeedsRefreshed, NeedsRefreshing,
        NeedRefresh, ProvidingInputParameters, Updated, UpdateFailed, CannotUpdate, Stale, Solved, NotSolved,
        Interrupted, AttentionRequired, Error, FatalError,
        COMPONENTUPTODATE, COMPONENTNEEDSUPDATE, COMPONENTFORCEUPDATE, COMPONENTFORCEUPDATE_UPSTREAM_NEEDED, COMPONENTREFRESH
    }
}
