// Host stand-in: binds a method name of a data entity to the command class that runs it.
using System;

namespace Melmedex.Core.DataModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataEntityMethodAttribute : Attribute
    {
        public DataEntityMethodAttribute(string methodName, Type commandType) { MethodName = methodName; CommandType = commandType; }
        public string MethodName { get; private set; }
        public Type CommandType { get; private set; }
    }
}
