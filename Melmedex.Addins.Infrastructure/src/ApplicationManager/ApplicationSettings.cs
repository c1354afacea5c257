/*
 * Abstract base with no members, carried by ShownApplicationWantsToHideEventArgs.
 */
namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    public abstract class ApplicationSettings
    {
        protected ApplicationSettings()
        {
        }
    }
}
