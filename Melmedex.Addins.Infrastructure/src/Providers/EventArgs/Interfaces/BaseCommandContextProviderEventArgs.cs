/*
 * Base for provider event arguments that expose only a read-only command context.
 */
namespace Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces
{
    public abstract class BaseCommandContextProviderEventArgs : System.EventArgs
    {
        public abstract Core.Commands.IFullContext Context { get; }
    }
}
