// Host stand-in: reports an exception nothing caught (on a worker thread); the stand-in writes it to the error output.
namespace Melmedex.Core.Messaging
{
    public static class UnexpectedExceptionHandler
    {
        public static void Handle(System.Exception exception) { System.Console.Error.WriteLine(exception); }
    }
}
