// Host stand-in: the platforms an application or argument of a commands XML file applies to.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public enum Platforms
    {
        AllPlatforms,
        AllWindows,
        AllLinux
    }
}
