// Host stand-in: thrown by the job manager for a job it does not know.
namespace Melmedex.JobManager
{
    public class InvalidJobException : System.Exception
    {
        public InvalidJobException(string message) : base(message) { }
    }
}
