// Host stand-in: whether the commands of a job run one after another.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public enum SynchronousExecution
    {
        Default,
        Synchronous,
        Asynchronous
    }
}
