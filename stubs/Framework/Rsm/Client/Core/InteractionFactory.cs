// Host stand-in: makes clients of the remote solve manager; none is configured, so every job is unknown.
namespace Melmedex.Rsm.Client.Core
{
    public static class InteractionFactory
    {
        public static InteractionClient Create() { return new InteractionClient(); }
    }
}
