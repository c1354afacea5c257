// Host stand-in: the settings of one downloadable file.
namespace Melmedex.ProjectSchematic
{
    public partial class DownloadFileInfo { }
}
