// Host stand-in: maps a method name of a data entity type to the command run when the method is invoked on an entity.
using System;

namespace Melmedex.Core.DataModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DataEntityMethodAttribute : Attribute
    {
        public DataEntityMethodAttribute(string methodName, Type commandType)
        {
            MethodName = methodName;
            CommandType = commandType;
        }
        public string MethodName { get; private set; }
        public Type CommandType { get; private set; }
    }
}
