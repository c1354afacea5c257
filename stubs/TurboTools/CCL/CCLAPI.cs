// Stand-in for the outside CCL API library: a tree of CCL objects ("TYPE: Name" ... "END") holding
// parameters ("Name = value", continued with a trailing backslash). A path names objects from the
// root, "/TYPE:Name" or "/TYPE" for an unnamed object, and may end with a parameter name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melviren.CCL
{
    public class CCLAPIException : Exception
    {
        public CCLAPIException(string message) : base(message) { }
    }

    public class CCLAPI
    {
        private class Obj
        {
            public string Type, Name;
            public string Id { get { return string.IsNullOrEmpty(Name) ? Type : Type + ":" + Name; } }
            public readonly List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>();
            public readonly List<Obj> Children = new List<Obj>();
        }

        private Obj _root = new Obj { Type = "" };

        /// <summary>Parses CCL text and merges it into the tree; command lines (">...") are skipped.</summary>
        public void LoadCCLData(string ccl)
        {
            var stack = new Stack<Obj>();
            stack.Push(_root);
            string pending = null;
            foreach (string raw in (ccl ?? "").Replace("\r", "").Split('\n'))
            {
                string line = pending != null ? pending + raw.Trim() : raw.Trim();
                pending = null;
                if (line.EndsWith("\\")) { pending = line.Substring(0, line.Length - 1); continue; }
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(">")) continue;
                if (line == "END")
                {
                    if (stack.Count == 1) throw new CCLAPIException("Unbalanced END in CCL.");
                    stack.Pop();
                    continue;
                }
                int eq = line.IndexOf('='), colon = line.IndexOf(':');
                if (colon >= 0 && (eq < 0 || colon < eq))
                {
                    string type = line.Substring(0, colon).Trim(), name = line.Substring(colon + 1).Trim();
                    Obj parent = stack.Peek();
                    Obj o = parent.Children.FirstOrDefault(c => c.Type == type && c.Name == name);
                    if (o == null) { o = new Obj { Type = type, Name = name }; parent.Children.Add(o); }
                    stack.Push(o);
                }
                else if (eq > 0)
                {
                    Set(stack.Peek(), line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                }
                else throw new CCLAPIException("Cannot read CCL line: " + line);
            }
            if (stack.Count != 1) throw new CCLAPIException("Missing END in CCL.");
        }

        private static void Set(Obj o, string name, string value)
        {
            int i = o.Params.FindIndex(p => p.Key == name);
            if (i >= 0) o.Params[i] = new KeyValuePair<string, string>(name, value);
            else o.Params.Add(new KeyValuePair<string, string>(name, value));
        }

        private static string[] Split(string path) { return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries); }

        private Obj FindObj(string path)
        {
            Obj o = _root;
            foreach (string seg in Split(path))
            {
                o = o.Children.FirstOrDefault(c => c.Id == seg || (c.Type == seg.Trim()));
                if (o == null) return null;
            }
            return o;
        }

        private bool FindParam(string path, out Obj owner, out string name)
        {
            string[] segs = Split(path);
            owner = null; name = null;
            if (segs.Length == 0) return false;
            owner = FindObj("/" + string.Join("/", segs.Take(segs.Length - 1)));
            name = segs[segs.Length - 1];
            string n = name;
            return owner != null && owner.Params.Any(p => p.Key == n);
        }

        public bool HavePath(string path)
        {
            Obj o; string n;
            return FindObj(path) != null || FindParam(path, out o, out n);
        }

        public string GetStringValue(string path)
        {
            Obj o; string n;
            if (!FindParam(path, out o, out n)) throw new CCLAPIException("No parameter " + path);
            return o.Params.First(p => p.Key == n).Value;
        }

        public bool GetLogicalValue(string path)
        {
            string v = GetStringValue(path).ToLowerInvariant();
            return v == "true" || v == "on" || v == "yes" || v == "t" || v == "1";
        }

        public void SetStringValue(string path, string value)
        {
            string[] segs = Split(path);
            Obj owner = FindObj("/" + string.Join("/", segs.Take(segs.Length - 1)));
            if (owner == null) throw new CCLAPIException("No object for " + path);
            Set(owner, segs[segs.Length - 1], value);
        }

        public void DeleteParam(string path)
        {
            Obj o; string n;
            if (FindParam(path, out o, out n)) o.Params.RemoveAll(p => p.Key == n);
        }

        public void DeleteObj(string path)
        {
            string[] segs = Split(path);
            Obj parent = FindObj("/" + string.Join("/", segs.Take(segs.Length - 1))), o = FindObj(path);
            if (parent != null && o != null) parent.Children.Remove(o);
        }

        /// <summary>Identifiers ("TYPE:Name") of the children of an object that have the given type.</summary>
        public string[] GetChildObjectsByType(string path, string type)
        {
            Obj o = FindObj(path);
            return o == null ? new string[0] : o.Children.Where(c => c.Type == type).Select(c => c.Id).ToArray();
        }

        public string[] GetChildParams(string path)
        {
            Obj o = FindObj(path);
            return o == null ? new string[0] : o.Params.Select(p => p.Key).ToArray();
        }

        /// <summary>Full paths of every object of the given type.</summary>
        public string[] GetObjectsByType(string type)
        {
            var found = new List<string>();
            Action<Obj, string> walk = null;
            walk = (o, p) => { foreach (var c in o.Children) { string cp = p + "/" + c.Id; if (c.Type == type) found.Add(cp); walk(c, cp); } };
            walk(_root, "");
            return found.ToArray();
        }

        /// <summary>The name part of the last object of a path or identifier.</summary>
        public string GetObjectName(string path)
        {
            string[] segs = Split(path);
            string last = segs.Length == 0 ? "" : segs[segs.Length - 1];
            int colon = last.IndexOf(':');
            return colon < 0 ? last : last.Substring(colon + 1);
        }

        public string GetExpandedCCL()
        {
            var sb = new StringBuilder();
            foreach (var c in _root.Children) Write(sb, c, 0);
            return sb.ToString();
        }

        /// <summary>The contents of one object (its parameters and children), indented by the level.</summary>
        public string GetFormattedCCL(string path, int indent)
        {
            Obj o = FindObj(path);
            if (o == null) throw new CCLAPIException("No object " + path);
            var sb = new StringBuilder();
            WriteBody(sb, o, indent + 1);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, Obj o, int level)
        {
            string pad = new string(' ', 2 * level);
            sb.Append(pad).Append(o.Type).Append(':').Append(string.IsNullOrEmpty(o.Name) ? "" : " " + o.Name).Append('\n');
            WriteBody(sb, o, level + 1);
            sb.Append(pad).Append("END\n");
        }

        private static void WriteBody(StringBuilder sb, Obj o, int level)
        {
            string pad = new string(' ', 2 * level);
            foreach (var p in o.Params) sb.Append(pad).Append(p.Key).Append(" = ").Append(p.Value).Append('\n');
            foreach (var c in o.Children) Write(sb, c, level);
        }
    }
}
