// Host stand-in: names a command as a method of a data entity type in journals.
using System;

namespace Melmedex.Core.DataModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataEntityMethodForJournalingAttribute : Attribute
    {
        public DataEntityMethodForJournalingAttribute(string containerType, string entityType, string methodName) { ContainerType = containerType; EntityType = entityType; MethodName = methodName; }
        public string ContainerType { get; private set; }
        public string EntityType { get; private set; }
        public string MethodName { get; private set; }
    }
}
