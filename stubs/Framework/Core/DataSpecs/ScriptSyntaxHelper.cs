// Host stand-in: reads and writes the script form of a dictionary ({'Key': value, ...}), one level deep: nested dictionaries and lists stay as their text, quoted strings lose their quotes.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melmedex.Core.DataSpecs
{
    public static class ScriptSyntaxHelper
    {
        public static System.Collections.IDictionary ConvertStringToDictionary(string text)
        {
            var result = new System.Collections.Specialized.OrderedDictionary();
            text = (text ?? "").Trim();
            if (text.StartsWith("{") && text.EndsWith("}")) text = text.Substring(1, text.Length - 2);
            foreach (var entry in Split(text, ','))
            {
                var parts = Split(entry, ':');
                if (parts.Count < 2) continue;
                string key = Unquote(parts[0].Trim());
                string value = string.Join(":", parts.Skip(1)).Trim();
                result[key] = value.StartsWith("'") || value.StartsWith("\"") ? Unquote(value) : value;
            }
            return result;
        }

        public static string ConvertDictionaryToString(System.Collections.IDictionary dictionary)
        {
            var entries = new List<string>();
            foreach (System.Collections.DictionaryEntry entry in dictionary)
            {
                string value = entry.Value as string ?? System.Convert.ToString(entry.Value, System.Globalization.CultureInfo.InvariantCulture) ?? "None";
                if (entry.Value is string && !(value.StartsWith("{") || value.StartsWith("["))) value = "'" + value.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                entries.Add("'" + entry.Key + "': " + value);
            }
            return "{" + string.Join(", ", entries) + "}";
        }

        private static string Unquote(string text)
        {
            if (text.Length >= 2 && (text[0] == '\'' || text[0] == '"') && text[text.Length - 1] == text[0])
                return text.Substring(1, text.Length - 2).Replace("\\'", "'").Replace("\\\\", "\\");
            return text;
        }

        /// <summary>Splits at the separator where it stands outside quotes and brackets.</summary>
        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == '\\' && i + 1 < text.Length) { current.Append(c).Append(text[++i]); continue; }
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '{' || c == '[' || c == '(') depth++;
                else if (c == '}' || c == ']' || c == ')') depth--;
                else if (c == separator && depth == 0) { parts.Add(current.ToString()); current.Clear(); continue; }
                current.Append(c);
            }
            if (current.ToString().Trim().Length > 0) parts.Add(current.ToString());
            return parts;
        }
    }
}
