// Host stand-in: where a job's standard output goes.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public enum Redirect
    {
        NoRedirect,
        RedirectToFile
    }
}
