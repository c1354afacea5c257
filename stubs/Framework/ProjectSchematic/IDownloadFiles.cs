// Host stand-in: a provider of files that remote design-point updates bring back.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial interface IDownloadFiles
    {
        string Title { get; }
        Dictionary<string, DownloadFileInfo> GetFileInfo();
        string GetFileSource(string uniqueName);
        string GetFileDestination(string uniqueName, string dpName);
    }
}
