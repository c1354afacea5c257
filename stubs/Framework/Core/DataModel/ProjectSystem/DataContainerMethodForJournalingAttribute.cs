// Host stand-in: marks a command as a journaled method of a container type.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataContainerMethodForJournalingAttribute : Attribute
    {
        public DataContainerMethodForJournalingAttribute(string containerType, string methodName) { ContainerType = containerType; MethodName = methodName; }
        public string ContainerType { get; private set; }
        public string MethodName { get; private set; }
    }
}
