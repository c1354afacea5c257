// Engineering Data stand-in: qualifiers (name, selected value, options) and their collections,
// with the string encoding the stored project entities use ("%:%:" inside, "%$%$" between).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    public class QualifierClass : Melviren.TabularData.Data.Implementation.Qualifier
    {
        internal const string Minor = "%:%:";
        public QualifierClass() { }
        public QualifierClass(string name, string qualification) : base(name, qualification) { }

        public QualifierClass Clone()
        {
            var q = new QualifierClass(Name, Qualification);
            q.QualificationOptions.AddRange(QualificationOptions);
            return q;
        }

        /// <summary>name%:%:value[%:%:option,,option]; callers encode the whole with Util.Separator.EncodeString.</summary>
        public override string ToString()
        {
            string s = Name + Minor + Qualification;
            if (QualificationOptions.Count > 0)
                s += Minor + string.Join(",,", QualificationOptions);
            return s;
        }

        public static QualifierClass Parse(string text)
        {
            string[] t = text.Split(new[] { Minor }, StringSplitOptions.None);
            var q = new QualifierClass(Util.Separator.DecodeString(t[0]), t.Length > 1 ? Util.Separator.DecodeString(t[1]) : string.Empty);
            if (t.Length > 2)
                q.QualificationOptions.AddRange(Util.Separator.DecodeString(t[2]).Split(new[] { ",," }, StringSplitOptions.RemoveEmptyEntries));
            return q;
        }
    }

    public interface IQualifierColl : IEnumerable<IQualifier>
    {
        IQualifierIter Iterator { get; }
        IQualifier GetByName(string name);
        IQualifier AddNew(string name, string qualification);
        IQualifier AddNew();
        void MigrateQualifiers(IDictionary<string, string> renames);
        bool ContainsKey(string name);
        int Count { get; }
        void Remove(IQualifier qualifier);
    }

    public class QualifierCollClass : IQualifierColl
    {
        internal const string Major = "%$%$";
        readonly List<IQualifier> _items = new List<IQualifier>();

        public IQualifierIter Iterator => new QualifierIter(_items);
        public int Count => _items.Count;
        public IQualifier GetByName(string name) => _items.FirstOrDefault(q => q.Name == name);
        public bool ContainsKey(string name) => GetByName(name) != null;
        public bool Contains(IQualifier q) => _items.Contains(q);
        public void Add(IQualifier q)
        {
            IQualifier old = GetByName(q.Name);
            if (old != null) _items.Remove(old);
            _items.Add(q);
        }
        public IQualifier Add(string name, string qualification) { var q = new QualifierClass(name, qualification); Add(q); return q; }
        public IQualifier AddNew(string name, string qualification) => Add(name, qualification);
        public IQualifier AddNew() { var q = new QualifierClass(); _items.Add(q); return q; }

        /// <summary>Renames qualifiers by the map (old name to new name); an empty new name removes the qualifier.</summary>
        public void MigrateQualifiers(IDictionary<string, string> renames)
        {
            foreach (var kv in renames)
            {
                var q = GetByName(kv.Key) as Melviren.TabularData.Data.Implementation.Qualifier;
                if (q == null) continue;
                if (string.IsNullOrEmpty(kv.Value) || ContainsKey(kv.Value)) _items.Remove(q); else q.Name = kv.Value;
            }
        }

        /// <summary>Same qualifiers with the same values and options.</summary>
        public bool Equals2(IQualifierColl other) => EqualsWithoutOptions(other) && _items.All(q => q.QualificationOptions.SequenceEqual(other.GetByName(q.Name).QualificationOptions));
        public void Remove(IQualifier q) { _items.Remove(q); }
        public void Remove(string name) { IQualifier q = GetByName(name); if (q != null) _items.Remove(q); }
        public IEnumerator<IQualifier> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        /// <summary>Same names with the same selected values, options not compared.</summary>
        public bool EqualsWithoutOptions(IQualifierColl other, bool ignoreEmpty)
        {
            if (!ignoreEmpty) return EqualsWithoutOptions(other);
            bool Has(IQualifierColl c, IQualifier q) { var o = c?.GetByName(q.Name); return o != null && o.Qualification == q.Qualification; }
            return _items.Where(q => !string.IsNullOrEmpty(q.Qualification)).All(q => Has(other, q))
                && (other == null || other.Where(q => !string.IsNullOrEmpty(q.Qualification)).All(q => Has(this, q)));
        }

        public bool EqualsWithoutOptions(IQualifierColl other)
        {
            if (other == null || other.Count != Count) return false;
            return _items.All(q => { var o = other.GetByName(q.Name); return o != null && o.Qualification == q.Qualification; });
        }

        public override string ToString() => string.Join(Major, _items.Select(q => q is QualifierClass c ? c.ToString() : new QualifierClass(q.Name, q.Qualification).ToString()));

        public static QualifierCollClass Parse(string text)
        {
            var c = new QualifierCollClass();
            if (!string.IsNullOrEmpty(text))
                foreach (string part in text.Split(new[] { Major }, StringSplitOptions.RemoveEmptyEntries))
                    c.Add(QualifierClass.Parse(part));
            return c;
        }
    }

    /// <summary>Builds qualifier collections from their usual sources.</summary>
    public static class QualifierCollHelper
    {
        public const string DefinitionName = "Definition";
        public const string BehaviorName = "Behavior";

        public static IQualifierColl CreateQualifierColl(string definitionMethod, string behavior)
        {
            var c = new QualifierCollClass();
            if (!string.IsNullOrEmpty(definitionMethod)) c.Add(DefinitionName, definitionMethod);
            if (!string.IsNullOrEmpty(behavior)) c.Add(BehaviorName, behavior);
            return c;
        }

        public static IQualifierColl CreateQualifierColl(string definitionMethod, string behavior, IQualifierColl others)
        {
            var c = (QualifierCollClass)CreateQualifierColl(others);
            c.Remove(DefinitionName); c.Remove(BehaviorName);
            if (!string.IsNullOrEmpty(definitionMethod)) c.Add(DefinitionName, definitionMethod);
            if (!string.IsNullOrEmpty(behavior)) c.Add(BehaviorName, behavior);
            return c;
        }

        public static IQualifierColl CreateQualifierColl(IQualifierColl source)
        {
            var c = new QualifierCollClass();
            if (source != null) foreach (IQualifier q in source) c.Add(Copy(q));
            return c;
        }

        public static IQualifierColl CreateQualifierColl(IQualifierIter iter)
        {
            var c = new QualifierCollClass();
            if (iter != null) { iter.Reset(); while (iter.MoveNext()) c.Add(Copy(iter.Current)); }
            return c;
        }

        /// <summary>Parses the encoded form written by QualifierCollClass.ToString.</summary>
        public static IQualifierColl CreateQualifierColl(string encoded) => QualifierCollClass.Parse(encoded);

        public static IQualifierColl CreateQualifierColl(IDictionary<string, string> qualifiers, bool addDefaults = false)
        {
            var c = new QualifierCollClass();
            if (qualifiers != null) foreach (var kv in qualifiers) c.Add(kv.Key, kv.Value);
            return c;
        }

        /// <summary>Name to selected value of every qualifier.</summary>
        public static Dictionary<string, string> ActiveQualifierColl(IQualifierIter iter)
        {
            var d = new Dictionary<string, string>();
            if (iter != null) { iter.Reset(); while (iter.MoveNext()) d[iter.Current.Name] = iter.Current.Qualification; }
            return d;
        }

        public static Dictionary<string, string> ActiveQualifierColl(IDictionary<string, string> qualifiers) => new Dictionary<string, string>(qualifiers);

        public static IQualifierColl CreateQualifierColl(string definitionMethod, string behavior, string encodedOthers) => CreateQualifierColl(definitionMethod, behavior, CreateQualifierColl(encodedOthers));

        public static void AddEmptyDefinitionBehavior(ref QualifierCollClass coll) { AddEmptyDefinitionBehavior((IQualifierColl)coll); }

        public static void AddEmptyDefinitionBehavior(IQualifierColl coll)
        {
            var c = coll as QualifierCollClass;
            if (c == null) return;
            if (!c.ContainsKey(DefinitionName)) c.Add(DefinitionName, string.Empty);
            if (!c.ContainsKey(BehaviorName)) c.Add(BehaviorName, string.Empty);
        }

        static IQualifier Copy(IQualifier q)
        {
            var n = new QualifierClass(q.Name, q.Qualification);
            n.QualificationOptions.AddRange(q.QualificationOptions);
            return n;
        }
    }
}
