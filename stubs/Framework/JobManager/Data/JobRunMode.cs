// Host stand-in: how a solve is run.
namespace Melmedex.JobManager.Data
{
    [System.Flags]
    public enum JobRunMode
    {
        Foreground = 1 << 0,
        BackgroundSolve = 1 << 1,
        LocalSolve = 1 << 2,
        LocalBatch = 1 << 3,
        RemoteSolve = 1 << 4,
        RemoteSolveManager = 1 << 5,
        RSM = 1 << 6,
        ComponentRsm = 1 << 7,
        Parallel = 1 << 8,
        ForegroundJob = 1 << 9,
        RSMUPDATE = 1 << 10,
        SeparateProcess = 1 << 11,
        SchedulerRsm = 1 << 12,
        ASYNCHRONOUS_RUN = 1 << 13,
        Solve = 1 << 14
    }
}
