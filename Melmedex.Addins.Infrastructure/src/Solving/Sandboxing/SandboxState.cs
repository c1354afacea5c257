/*
 * Sandbox states; New has value zero, so it is the default of an unset field.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing
{
    public enum SandboxState
    {
        New,
        Created,
        Reconnected,
        Cleaned
    }
}
