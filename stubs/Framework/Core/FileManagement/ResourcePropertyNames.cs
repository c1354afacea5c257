// Host stand-in: the property names of a registered file.
namespace Melmedex.Core.FileManagement
{
    public static class ResourcePropertyNames
    {
        public const string Location = "Location";
        public const string FileName = "FileName";
    }
}
