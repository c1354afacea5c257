// Host stand-in: marks a data entity (or its method) with a method callers may invoke by name, and the command that runs it.
namespace Melmedex.Core.DataModel
{
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public partial class DataEntityMethodAttribute : System.Attribute
    {
        public DataEntityMethodAttribute() { }
        public DataEntityMethodAttribute(string name) { Name = name; }
        public DataEntityMethodAttribute(string name, System.Type commandType) { Name = name; CommandType = commandType; }
        public string Name { get; set; }
        public System.Type CommandType { get; set; }
    }
}
