/*
 * Three sandbox modes; None has value zero, so it is the default of an unset field.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing
{
    public enum SandboxMode
    {
        None,
        SkipExternal,
        All
    }
}
