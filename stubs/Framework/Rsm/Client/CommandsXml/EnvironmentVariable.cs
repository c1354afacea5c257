// Host stand-in: an environment variable a commands XML file sets for its job.
namespace Melmedex.Rsm.Client.CommandsXml
{
    public class EnvironmentVariable
    {
        public EnvironmentVariable(string name, string value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
