// Host stand-in: members part 005 calls.
using System;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>A stored data object made again through its (name, container) constructor: without a container, or, for
        /// a constructor that needs its container, with this one (the loading then adds it).</summary>
        private DataObject CreateForLoad(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // the (name, container) one where the type has other (string, X) constructors too
            var constructor = type.GetConstructors(all).Where(c => c.GetParameters().Length == 2 && c.GetParameters()[0].ParameterType == typeof(string))
                .OrderBy(c => c.GetParameters()[1].ParameterType.IsAssignableFrom(GetType()) ? 0 : 1).First();
            try { return (DataObject)constructor.Invoke(new object[] { name, null }); }
            catch (TargetInvocationException)
            {
                var dataObject = (DataObject)constructor.Invoke(new object[] { name, this });
                DeleteDataObject(dataObject);
                return dataObject;
            }
        }
    }
}
