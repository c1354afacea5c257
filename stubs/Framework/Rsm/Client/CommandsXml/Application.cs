// Host stand-in: the program a commands XML file runs on a platform.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public class Application
    {
        public Application(string path, Platforms platforms) { Path = path; Platforms = platforms; }
        public string Path { get; private set; }
        public Platforms Platforms { get; private set; }
    }
}
