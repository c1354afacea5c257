// Host stand-in: stored text of [TypeSpec] values (and reference sets): script-syntax dictionaries of their [Spec]
// members, lists for collections, so that migration handlers can read and rewrite them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Persistence
{
    public static partial class TypeSpecText
    {
        /// <summary>[TypeSpec] classes that can be made again (they have a parameterless constructor), and reference sets.</summary>
        public static bool Handles(Type type)
        {
            return (type.IsDefined(typeof(TypeSpecAttribute), true) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                || type == typeof(DataReferenceSet);
        }

        private static IEnumerable<MemberInfo> SpecMembers(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags)).Where(m => m.IsDefined(typeof(SpecAttribute), true));
        }

        public static string Write(object value)
        {
            if (value == null) return "";
            var type = value.GetType();
            if (type.IsDefined(typeof(TypeSpecAttribute), true))
            {
                var dictionary = new OrderedDictionary();
                foreach (var member in SpecMembers(type))
                {
                    var memberValue = CommandManager.GetValue(member, value);
                    if (memberValue != null && (Handles(memberValue.GetType()) || !memberValue.GetType().IsDefined(typeof(TypeSpecAttribute), true)))
                        dictionary.Add(member.Name, Write(memberValue));
                }
                return ScriptSyntaxHelper.ConvertDictionaryToString(dictionary);
            }
            if (value is IDictionary map)
            {
                var dictionary = new OrderedDictionary();
                foreach (DictionaryEntry entry in map) dictionary.Add(Write(entry.Key), Write(entry.Value));
                return ScriptSyntaxHelper.ConvertDictionaryToString(dictionary);
            }
            if (value is IEnumerable items && !(value is string))
                return ScriptSyntaxHelper.ConvertListToString(items.Cast<object>().Select(Write).ToList(), false);
            return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        public static object Read(string text, Type type)
        {
            if (type.IsDefined(typeof(TypeSpecAttribute), true))
            {
                var result = Activator.CreateInstance(type, true);
                var values = ScriptSyntaxHelper.ConvertStringToDictionary(text);
                foreach (var member in SpecMembers(type).Where(m => values.Contains(m.Name)))
                    CommandManager.SetValue(member, result, Read((string)values[member.Name], CommandManager.MemberType(member)));
                return result;
            }
            if (type == typeof(DataReferenceSet))
                return new DataReferenceSet(ScriptSyntaxHelper.ConvertStringToList(text).Cast<string>().Select(DataReference.Parse));
            if (type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type))
            {
                var dictionary = (IDictionary)Activator.CreateInstance(type);
                var arguments = type.GetGenericArguments();
                foreach (DictionaryEntry entry in ScriptSyntaxHelper.ConvertStringToDictionary(text))
                    dictionary[Read((string)entry.Key, arguments[0])] = Read((string)entry.Value, arguments[1]);
                return dictionary;
            }
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (string item in ScriptSyntaxHelper.ConvertStringToList(text)) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            return ValueConverter.Convert(text, type);
        }
    }
}
