// Host stand-in: how a component uses an upstream output whose update failed.
namespace Melmedex.ProjectSchematic
{
    public enum CellOutputUpdateUsage { Required, AllowFail }
}
