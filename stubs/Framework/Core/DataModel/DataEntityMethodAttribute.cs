// Host stand-in: marks a method of a data entity that callers may invoke by name.
namespace Melmedex.Core.DataModel
{
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = true)]
    public partial class DataEntityMethodAttribute : System.Attribute
    {
        public DataEntityMethodAttribute() { }
        public DataEntityMethodAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }
}
