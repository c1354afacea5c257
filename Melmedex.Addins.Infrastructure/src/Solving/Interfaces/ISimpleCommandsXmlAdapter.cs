/*
 * Read-only job strings: name, cores, Windows and Linux application paths, and arguments.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface ISimpleCommandsXmlAdapter
    {
        string JobName { get;  }
        string Cores { get; }
        string ApplicationPathWindows { get; }
        string ApplicationPathLinux { get; }
        string Arguments { get; }
    }
}
