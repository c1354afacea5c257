// Host stand-in: the attribute naming a command as a method of a container type in journals.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataContainerMethodForJournalingAttribute : Attribute
    {
        public DataContainerMethodForJournalingAttribute() { }

        public DataContainerMethodForJournalingAttribute(string containerType, string methodName)
        {
            ContainerType = containerType;
            MethodName = methodName;
        }

        public string ContainerType { get; set; }
        public string MethodName { get; set; }
        public string GenericObjectFullName { get => ContainerType; set => ContainerType = value; }
        public string MethodNameInDataContainer { get => MethodName; set => MethodName = value; }
    }
}
