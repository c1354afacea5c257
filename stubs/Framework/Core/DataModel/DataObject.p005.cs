// Host stand-in: members part 005 calls.
using System;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>Gives each [Spec] member still unset (null, or its type's default) the value its spec's
        /// Default names, as the host does for a new data object.</summary>
        protected void ApplySpecDefaults()
        {
            foreach (var member in GetSpecMembers())
            {
                var spec = member.GetCustomAttribute<SpecAttribute>(true);
                if (spec == null || spec.Default == null || (member is PropertyInfo p && (!p.CanWrite || !p.CanRead))) continue;
                var type = CommandManager.MemberType(member);
                object current = null;
                try { current = CommandManager.GetValue(member, this); }
                catch (Exception) { }   // a getter over state the constructor has not made yet: unset
                if (current != null && !(type.IsValueType && current.Equals(Activator.CreateInstance(type)))) continue;
                try { CommandManager.SetValue(member, this, ValueConverter.Convert(spec.Default, type)); }
                catch (Exception) { }
            }
        }
    }
}
