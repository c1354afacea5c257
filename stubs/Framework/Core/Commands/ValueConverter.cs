// Host stand-in: turns journal and argument values into the types of [Parameter] and [Spec] members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public static class ValueConverter
    {
        public static object Convert(object value, Type target)
        {
            if (target == typeof(object) || target == null) return value;
            if (value == null) return target.IsValueType ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value)) return value;
            var underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null) return Convert(value, underlying);
            if (value is IOutput output && !typeof(IOutput).IsAssignableFrom(target)) return Convert(output.Value, target);
            if (target.IsEnum)
                return value is string s ? Enum.Parse(target, s.Contains(".") ? s.Substring(s.LastIndexOf('.') + 1) : s, true)
                                         : Enum.ToObject(target, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(string)) return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
            if (target.IsArray && value is IEnumerable items && !(value is string))
            {
                var list = new ArrayList();
                foreach (var item in items) list.Add(Convert(item, target.GetElementType()));
                var array = Array.CreateInstance(target.GetElementType(), list.Count);
                list.CopyTo(array);
                return array;
            }
            if (target.IsGenericType && value is IEnumerable elements && !(value is string) && !(value is IDictionary)
                && typeof(IList).IsAssignableFrom(typeof(List<>).MakeGenericType(target.GetGenericArguments()[0])) && target.IsAssignableFrom(typeof(List<>).MakeGenericType(target.GetGenericArguments()[0])))
            {
                var elementType = target.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (var item in elements) list.Add(Convert(item, elementType));
                return list;
            }
            if (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(Dictionary<,>) && value is IDictionary map)
            {
                var dictionary = (IDictionary)Activator.CreateInstance(target);
                foreach (DictionaryEntry entry in map) dictionary[Convert(entry.Key, target.GetGenericArguments()[0])] = Convert(entry.Value, target.GetGenericArguments()[1]);
                return dictionary;
            }
            if (value is string text)
            {
                var parse = target.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (parse != null) return parse.Invoke(null, new object[] { text });
                var ctor = target.GetConstructor(new[] { typeof(string) });
                if (ctor != null) return ctor.Invoke(new object[] { text });
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType())) return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
            throw new ArgumentException(string.Format("Cannot convert a {0} to {1}.", value.GetType().Name, target.Name));
        }
    }
}
