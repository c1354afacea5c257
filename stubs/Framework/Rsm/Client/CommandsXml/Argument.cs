// Host stand-in: the arguments a commands XML file passes on a platform.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public class Argument
    {
        public Argument(string value, Platforms platforms) { Value = value; Platforms = platforms; }
        public string Value { get; private set; }
        public Platforms Platforms { get; private set; }
    }
}
