// Host stand-in: marks a data entity (or its method) with a method callers may invoke by name, and the command that runs it.
using System;

namespace Melmedex.Core.DataModel
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public partial class DataEntityMethodAttribute : Attribute
    {
        public DataEntityMethodAttribute() { }
        public DataEntityMethodAttribute(string name) { Name = name; }
        public DataEntityMethodAttribute(string name, Type commandType) { Name = name; CommandType = commandType; }
        public string Name { get; set; }
        public string MethodName { get { return Name; } }
        public Type CommandType { get; set; }
    }
}
