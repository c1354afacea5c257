// Host stand-in: the states of a component in the project schematic. The other spellings of a state are the same value.
namespace Melmedex.ProjectSchematic
{
    public enum State
    {
        Unknown, NotDefined, Defined, ValueManual, UpToDate, NeedsUpdate, RefreshRequired, AttentionRequired, CannotUpdate, ConvertImport, Error, FatalError, Interrupted,
        Modified, NotApplicable, NotSolved, Pending, Planning, ProjectInit, ProvidingInputParameters, Solved, Stale, Submitted, Unattempted, UpdateFailed, Unfulfilled,
        COMPONENTUPTODATE, COMPONENTNEEDSUPDATE, COMPONENTFORCEUPDATE, COMPONENTFORCEUPDATE_UPSTREAM_NEEDED, COMPONENTREFRESH, OutputsPending, Range,
        Up2Date = UpToDate, Updated = UpToDate, NeedToUpdate = NeedsUpdate, NotUpToDate = NeedsUpdate,
        NeedRefresh = RefreshRequired, NeedsRefresh = RefreshRequired, NeedsRefreshed = RefreshRequired, NeedsRefreshing = RefreshRequired
    }
}
