// Host stand-in: members part 005 calls.
using System;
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
            try { return (DataObject)Activator.CreateInstance(type, all, null, new object[] { name, null }, null); }
            catch (TargetInvocationException)
            {
                var dataObject = (DataObject)Activator.CreateInstance(type, all, null, new object[] { name, this }, null);
                _objects.Remove(dataObject);
                return dataObject;
            }
        }
    }
}
