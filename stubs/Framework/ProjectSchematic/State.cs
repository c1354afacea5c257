// Host stand-in: the states of a component in the project schematic.
namespace Melmedex.ProjectSchematic
{
    public enum State
    {
        Unknown, NotDefined, Defined, ValueManual, UpToDate, Up2Date, NeedsUpdate, NeedToUpdate, NotUpToDate, NeedRefresh, NeedsRefresh, NeedsRefreshed, NeedsRefreshing,
        RefreshRequired, AttentionRequired, CannotUpdate, ConvertImport, Error, FatalError, Interrupted, Modified, NotApplicable, NotSolved, Pending, Planning,
        ProjectInit, ProvidingInputParameters, Solved, Stale, Submitted, Unattempted, UpdateFailed, Updated, Unfulfilled,
        COMPONENTUPTODATE, COMPONENTNEEDSUPDATE, COMPONENTFORCEUPDATE, COMPONENTFORCEUPDATE_UPSTREAM_NEEDED, COMPONENTREFRESH, OutputsPending, Range
    }
}
