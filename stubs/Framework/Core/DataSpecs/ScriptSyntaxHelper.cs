// Host stand-in: conversion between stored script-syntax text and dictionaries or lists of strings:
// {"Key": "text", "Sub": {...}, "List": [...]} gives Key -> text and nested parts as their own text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace Melmedex.Core.DataSpecs
{
    public static partial class ScriptSyntaxHelper
    {
        public static OrderedDictionary ConvertStringToDictionary(string text)
        {
            var result = new OrderedDictionary();
            foreach (var item in SplitTop(text, '{', '}'))
            {
                int colon = FindTop(item, ':');
                result.Add(Unquote(item.Substring(0, colon)), Unquote(item.Substring(colon + 1)));
            }
            return result;
        }

        public static IList ConvertStringToList(string text)
        {
            return SplitTop(text, '[', ']').Select(Unquote).ToList();
        }

        public static string ConvertDictionaryToString(OrderedDictionary dictionary)
        {
            return "{" + string.Join(", ", dictionary.Cast<DictionaryEntry>().Select(e => Quote(Convert.ToString(e.Key)) + ": " + Quote(e.Value))) + "}";
        }

        public static string ConvertListToString(IList list, bool multiline)
        {
            return "[" + string.Join(multiline ? ",\n" : ", ", list.Cast<object>().Select(Quote)) + "]";
        }

        private static string Quote(object value)
        {
            string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? "";
            return value != null && value.GetType().IsPrimitive && !(value is char) || text.StartsWith("{") || text.StartsWith("[") ? text : "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static string Unquote(string text)
        {
            text = text.Trim();
            if (text.Length < 2 || text[0] != '"') return text;
            var sb = new StringBuilder();
            for (int i = 1; i < text.Length - 1; i++) sb.Append(text[i] == '\\' ? text[++i] : text[i]);
            return sb.ToString();
        }

        /// <summary>The parts between the outer brackets, split at the commas outside quotes and nested brackets.</summary>
        private static IEnumerable<string> SplitTop(string text, char open, char close)
        {
            text = (text ?? "").Trim();
            if (text.Length < 2 || text[0] != open || text[text.Length - 1] != close) throw new FormatException("Not a script value: " + text);
            var inner = text.Substring(1, text.Length - 2);
            int start = 0, comma;
            while ((comma = FindTop(inner.Substring(start), ',')) >= 0)
            {
                yield return inner.Substring(start, comma);
                start += comma + 1;
            }
            if (inner.Substring(start).Trim().Length > 0) yield return inner.Substring(start);
        }

        private static int FindTop(string text, char wanted)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted) { if (c == '\\') i++; else if (c == '"') quoted = false; }
                else if (c == '"') quoted = true;
                else if (c == '{' || c == '[') depth++;
                else if (c == '}' || c == ']') depth--;
                else if (c == wanted && depth == 0) return i;
            }
            return -1;
        }
    }
}
