// Host stand-in: names a command as a method of a container type in journals.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataContainerMethodForJournalingAttribute : Attribute
    {
        public DataContainerMethodForJournalingAttribute() { }
        public DataContainerMethodForJournalingAttribute(string genericObjectFullName, string methodNameInDataContainer)
        {
            GenericObjectFullName = genericObjectFullName;
            MethodNameInDataContainer = methodNameInDataContainer;
        }
        public string GenericObjectFullName { get; set; }
        public string MethodNameInDataContainer { get; set; }
    }
}
