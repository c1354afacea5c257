/*
 * Exposes a process count as an int and an execution mode string.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IParallelInformationProvider
    {
        int NumberOfProcesses { get; }
        string ExecutionMode { get; }
    }
}
